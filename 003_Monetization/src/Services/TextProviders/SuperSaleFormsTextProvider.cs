/*
 * Gives the SuperSale bundle form its purchase header and its PayPal and FastSpring button
 * captions. Each text is read from the Monetization resources once, when the instance is built.
 */
namespace Monetization.Services.TextProviders
{
    /// <summary>
    /// Texts of the SuperSale bundle form.
    /// </summary>
    public class SuperSaleFormsTextProvider
    {
        public string PurchaseHeader { get; } = Resources.Monetization.SELVIROInstallDravotoVideoConverterSuperSalePack;
        public string PayPalButtonText { get; } = Resources.Monetization.PayPalButtonText;
        public string FastspringButtonText { get; } = Resources.Monetization.FastspringButtonText;
    }
}
