/*
 * Maps a pack type to the provider of its in-app payment title, creating a new provider on every
 * call.
 */
using Monetization.Payments;

namespace Monetization.Services.TextProviders.InApp
{
    public class InAppPaymentTextProviderFactory : IInAppPaymentTextProviderFactory
    {
        public IInAppPaymentTextProvider GetTextProvider(PackType packType)
        {
            // Nine pack types are handled; KingLevel and Gold produce providers that read the same
            // title resource.
            switch (packType)
            {
                case PackType.KingLevel:
                    return new KingLevelInAppPaymentTextProvider();
                case PackType.SuperSale:
                    return new SuperSalePackInAppPaymentTextProvider();
                case PackType.Gold:
                    return new GoldPackInAppPaymentTextProvider();
                case PackType.RemoveBranding:
                    return new RemoveBrandingInAppPaymentTextProvider();
                case PackType.Subtitles:
                    return new SubtitlePackInAppPaymentTextProvider();
                case PackType.SuperSpeed:
                    return new SuperSpeedPackInAppPaymentTextProvider();
                case PackType.Web:
                    return new WebPackInAppPaymentTextProvider();
                case PackType.Mp3:
                    return new Mp3PackInAppPaymentTextProvider();
                case PackType.Mega:
                    return new MegaPackInAppPaymentTextProvider();
                // Any other PackType value, including an undefined number cast to the enum, throws
                // NotSupportedException, so a new pack type needs its own case here.
                default:
                    throw new System.NotSupportedException();
            }
        }
    }
}
