namespace Monetization.Services.TextProviders
{
    /// <summary>
    /// Texts of the discount ("giraffe") offer: the pack's caption, its discount and its price.
    /// </summary>
    public class GiraffeOfferTextProvider : IDiscountOfferTextProvider
    {
        public GiraffeOfferTextProvider(string caption, int discount, double price, string currencySymbol)
        {
            PackName = caption;
            PackOffer = string.Format(Resources.Monetization.DiscountForThisPack, discount);
            OfferText = string.Format(Resources.Monetization.BuyNowOfferButton, currencySymbol, price);
        }

        public string PackName { get; }
        public string PackOffer { get; }
        public string OfferText { get; }
    }
}
