// Stand-in for the maker's price helper: the speed-up price in dublons.
namespace Plugins.Extensions.Acme.Utils
{
    public static class Cost
    {
        /// One dublon per started minute.
        public static int GetInt(int seconds) => (seconds + 59) / 60;
    }
}
