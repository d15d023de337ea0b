using Monetization.Payments;

namespace Monetization.Services.TextProviders.InApp
{
    /// <summary>
    /// Returns a new provider on every call. Each new PackType needs its own case here, or the call
    /// throws.
    /// </summary>
    public class InAppPaymentTextProviderFactory : IInAppPaymentTextProviderFactory
    {
        public IInAppPaymentTextProvider GetTextProvider(PackType packType)
        {
            switch (packType)
            {
                // NightAndDayPack maps to the King level provider; no case is named KingLevel.
                case PackType.NightAndDayPack:
                    return new KingLevelInAppPaymentTextProvider();
                case PackType.SuperSalePack:
                    return new SuperSalePackInAppPaymentTextProvider();
                case PackType.GoldPack:
                    return new GoldPackInAppPaymentTextProvider();
                case PackType.RemoveBrandingPack:
                    return new RemoveBrandingInAppPaymentTextProvider();
                case PackType.SubtitlePack:
                    return new SubtitlePackInAppPaymentTextProvider();
                case PackType.SuperSpeedPack:
                    return new SuperSpeedPackInAppPaymentTextProvider();
                case PackType.WebPack:
                    return new WebPackInAppPaymentTextProvider();
                case PackType.Mp3Pack:
                    return new Mp3PackInAppPaymentTextProvider();
                case PackType.MegaPack:
                    return new MegaPackInAppPaymentTextProvider();
                // Any PackType not listed throws NotSupportedException instead of falling back to
                // a default title.
                default:
                    throw new System.NotSupportedException();
            }
        }
    }
}
