/*
 * Texts for the audio duration limit notice: a header, a three-part body whose middle part is
 * named bold, and a button. Unlike the video version, all of them are settable.
 */
namespace Monetization.Services.TextProviders
{
    public interface IAudioDurationConstraintTextProvider
    {
        string AudioDurationConstraintHeader { get; set; }
        string AudioDurationConstraintBodyText_1 { get; set; }
        string AudioDurationConstraintBodyText_2_bold { get; set; }
        string AudioDurationConstraintBodyText_3 { get; set; }

        string AudioDurationConstraintBodyButton { get; set; }
    }
}
