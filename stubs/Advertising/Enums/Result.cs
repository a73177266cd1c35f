// Stand-in for the ad SDK: how a video ad ended.
namespace Advertising.Enums
{
    public enum Result
    {
        Finished,
        Skipped,
        Failed
    }
}
