// Stand-in for the ad splash screen; the game only holds a field of it.
namespace Other
{
    public class AdvertiseSplash
    {
    }
}
