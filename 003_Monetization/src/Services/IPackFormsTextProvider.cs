/*
 * Adds purchase-form texts to the pack-installed texts: header and body, one-year and unlimited
 * duration labels, PayPal and Fastspring button captions, and title and body pairs for
 * reactivation success and failure.
 */
namespace Monetization.Services
{
    public interface IPackFormsTextProvider:IPackInstalledTextProvider
    {
        string PurchaseHeader { get; }
        string PurchaseBodyTopText { get; }
        string PurchaseBodyBottom { get; }
        string PackDurationOneYearText { get; }
        string PackDurationUnlimitedText { get; }        
        string PayPalButtonText { get; }
        string FastspringButtonText { get; }
        string ReactivationButtonText { get; }
        string ReactivationSuccessTitleText { get; }
        string ReactivationSuccessText { get; }
        string ReactivationFailedTitleText { get; }
        string ReactivationFailedText { get; }
    }
}
