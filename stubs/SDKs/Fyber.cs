// Stand-in for the Fyber rewarded-video ad network (an ad service): it never has an ad to offer.
namespace FyberPlugin
{
    public static class RewardedVideo
    {
        /// <summary>Answers whether an ad can be shown; the stand-in has none.</summary>
        public static void Request(System.Action<bool> onAvailability)
        {
            onAvailability(false);
        }

        /// <summary>Shows the ad; finished is false when none was watched to the end.</summary>
        public static void Show(System.Action<bool> onFinished)
        {
            onFinished(false);
        }
    }
}
