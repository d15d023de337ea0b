namespace Monetization.Services.TextProviders
{
    /// <summary>
    /// Supplies the purchase form header; IPackFormsTextProvider inherits it.
    /// </summary>
    public interface IPackFormsHeaderTextProvider
    {
        string PurchaseHeader { get; }
    }
}
