using Billing;

namespace GameLogic
{
    /// <summary>
    /// The game's side of buying "unlock all levels": it asks the store's billing service and
    /// records a paid purchase in the settings.
    /// </summary>
    public class PurchaseManager
    {
        private const string UnlockAllLevelsProduct = "unlock_all_levels";

        /// <summary>
        /// True when the store answered paid; then the later level sets are unlocked.
        /// </summary>
        public bool BuyUnlockAllLevels(SettingsManager settingsManager)
        {
            bool paid = BillingService.Purchase(UnlockAllLevelsProduct);
            if (paid)
            {
                settingsManager.PurchaseUnlockAllLevels.Value = true;
            }
            return paid;
        }
    }
}
