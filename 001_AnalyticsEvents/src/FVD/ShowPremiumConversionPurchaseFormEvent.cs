/*
 * Holds a single premium format string, which is supplied once at construction.
 */
namespace Analytics.Events.FVD
{
    public class ShowPremiumConversionPurchaseFormEvent : IEvent
    {
        public ShowPremiumConversionPurchaseFormEvent(string premiumFormat)
        {
            PremiumFormat = premiumFormat;
        }

        public string PremiumFormat { get; }
    }
}
