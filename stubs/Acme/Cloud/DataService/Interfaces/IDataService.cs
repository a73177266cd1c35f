// Stand-in for the maker's cloud save: the saved values by key.
namespace Acme.Cloud.DataService.Interfaces
{
    public interface IDataService
    {
        float GetFloat(string key);
        void SetFloat(string key, float value);
        long GetLong(string key);
        void SetLong(string key, long value);
    }
}
