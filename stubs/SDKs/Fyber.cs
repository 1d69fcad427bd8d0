// Stand-in for the Fyber rewarded-video ad network (an ad service): it has no ad to offer, unless a test's own call
// sets AdForTest; an ad it offered can be shown (watched to the end) while it is still there.
namespace FyberPlugin
{
    public static class RewardedVideo
    {
        /// <summary>Only a test sets this: the network then has an ad to offer; cleared, the ad is gone.</summary>
        public static bool AdForTest;

        static bool offered;

        /// <summary>Asks the network for an ad and answers whether one can be shown.</summary>
        public static void Request(System.Action<bool> onAvailability)
        {
            offered = AdForTest;
            onAvailability(offered);
        }

        /// <summary>Whether the ad last offered is still there to be shown.</summary>
        public static bool IsAvailable()
        {
            return offered && AdForTest;
        }

        /// <summary>Shows the ad offered (it is then used up); finished is false when none was watched to the end.</summary>
        public static void Show(System.Action<bool> onFinished)
        {
            bool shown = IsAvailable();
            offered = false;
            onFinished(shown);
        }
    }
}
