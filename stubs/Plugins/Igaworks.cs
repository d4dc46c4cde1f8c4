// Stand-in for the IGAWorks Unity plug-in for Android (sessions, deferred deep links, Adbrix purchases): records nothing.
using System;

namespace IgaworksUnityAOS
{
    /// <summary>
    /// Every body here is empty, so nothing is sent to IGAWorks as the plug-in would, and
    /// OnReceiveDeferredLink is never invoked.
    /// </summary>
    public static class IgaworksUnityPluginAOS
    {
        public static Action<string> OnReceiveDeferredLink;

        public static void InitPlugin()
        {
        }

        public static class Common
        {
            public static void setDeferredLinkListener()
            {
            }

            public static void startSession()
            {
            }

            public static void endSession()
            {
            }
        }

        public static class Adbrix
        {
            public enum Currency
            {
                KR_KRW,
            }

            public static void purchase(string orderId, string productId, string productName, double price, int quantity, Currency currency, string category)
            {
            }
        }
    }
}
