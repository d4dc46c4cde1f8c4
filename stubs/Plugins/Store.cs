// Stand-in for the app store's billing service: every purchase answers unpaid unless a test has called SetPaid(true).
using System;

namespace Billing
{
    public static class Store
    {
        static bool paid;
        static int orders;

        /// <summary>
        /// Only a test calls this; the program never does, so no purchase completes from it.
        /// </summary>
        public static void SetPaid(bool value)
        {
            paid = value;
        }

        /// <summary>
        /// The real service connects to the store here; the stand-in has nothing to set up.
        /// </summary>
        public static void Initialize()
        {
        }

        /// <summary>
        /// Answers at once: (false, null, null) when unpaid; when paid, an order id and a receipt
        /// naming the order, the product and the payload.
        /// </summary>
        public static void Purchase(string productId, string payload, Action<bool, string, string> onAnswer)
        {
            if (!paid)
            {
                onAnswer(false, null, null);
                return;
            }

            string orderId = "order." + (++orders);
            onAnswer(true, orderId, string.Format("{{\"orderId\":\"{0}\",\"productId\":\"{1}\",\"payload\":\"{2}\"}}", orderId, productId, payload));
        }
    }
}
