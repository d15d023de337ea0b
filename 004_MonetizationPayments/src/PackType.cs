/*
 * Pack kinds an offer belongs to; IOffer.Pack and IInAppOpener.OpenInApp take one.
 */
namespace Monetization.Payments
{
    public enum PackType
    {
        KingLevel,
        SuperSale,
        Gold,
        RemoveBranding,
        Subtitles,
        SuperSpeed,
        Web,
        Mp3,
        Mega,
        Infinite,
        Premium,
        ConversionPremium,
        FvdRemoveBranding
    }
}
