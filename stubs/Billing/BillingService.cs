// Stand-in for the app store's billing service, which cannot be had here: it takes no payment,
// so every purchase answers unpaid unless a test's own call says otherwise.
namespace Billing
{
    public static class BillingService
    {
        private static bool AnswerPaid;

        /// <summary>
        /// Not the service's API: only a test calls it.
        /// </summary>
        public static void SetAnswerPaidForTest(bool paid)
        {
            AnswerPaid = paid;
        }

        /// <summary>
        /// True when the product was paid for.
        /// </summary>
        public static bool Purchase(string productId)
        {
            return AnswerPaid;
        }
    }
}
