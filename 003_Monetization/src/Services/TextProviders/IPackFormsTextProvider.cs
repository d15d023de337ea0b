namespace Monetization.Services.TextProviders
{
    /// <summary>
    /// Combines the installed-window, payment-button and header texts with the purchase body texts,
    /// so one provider can feed a whole pack purchase form. Reactivation has separate title and
    /// text pairs for success and for failure.
    /// </summary>
    public interface IPackFormsTextProvider : IPackInstalledTextProvider, IPaymentsButtonTextProvider, IPackFormsHeaderTextProvider
    {
        string PurchaseBodyTopText { get; }
        string PurchaseBodyBottom { get; }
        string ReactivationButtonText { get; }
        string ReactivationSuccessTitleText { get; }
        string ReactivationSuccessText { get; }
        string ReactivationFailedTitleText { get; }
        string ReactivationFailedText { get; }
        string PurchaseBodyDescriptionText { get; }
        string PurchaseBodyAdditionalDescriptionText { get; }
    }
}
