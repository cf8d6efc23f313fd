// Stand-in for the GoogleMobileAds.Api types that AdMob_Manager takes (see README).
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize("SmartBanner");

        private readonly string Name;

        private AdSize(string InName)
        {
            Name = InName;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public enum AdPosition
    {
        Top
    }
}
