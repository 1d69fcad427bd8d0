// Stand-in for the Igaworks (Adbrix) analytics plugin for Android: the outside service is not here; calls do nothing.
namespace IgaworksUnityAOS
{
    public static class IgaworksUnityPluginAOS
    {
        public static void InitPlugin() { }

        public static class Common
        {
            public static void startApplication() { }

            public static void startSession() { }

            public static void endSession() { }
        }

        public static class Adbrix
        {
            public static class Currency
            {
                public const string KR_KRW = "KRW";
            }

            public static void purchase(string orderId, string productId, string productName, double price, int quantity, string currency, string category) { }
        }
    }
}
