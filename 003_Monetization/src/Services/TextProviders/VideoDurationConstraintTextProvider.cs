/*
 * Supplies the video duration constraint notice with a header, a body held as three separate parts
 * and a button caption. All five texts are read from the Monetization resources once, when the
 * instance is built.
 */
namespace Monetization.Services.TextProviders
{
    public class VideoDurationConstraintTextProvider : IVideoDurationConstraintTextProvider
    {
        public string VideoDurationConstraintHeader { get; } = Resources.Monetization.FVDPremiumPackVideoDurationConstraintHeader;
        public string VideoDurationConstraintBodyText1 { get; } = Resources.Monetization.FVDPremiumPackVideoDurationConstraintBodyText_1;
        public string VideoDurationConstraintBodyText2Bold { get; } = Resources.Monetization.FVDPremiumPackVideoDurationConstraintBodyText_2_bold;
        public string VideoDurationConstraintBodyText3 { get; } = Resources.Monetization.FVDPremiumPackVideoDurationConstraintBodyText_3;
        public string VideoDurationConstraintBodyButton { get; } = Resources.Monetization.FVDPremiumPackVideoDurationConstraintBodyButton;
    }
}
