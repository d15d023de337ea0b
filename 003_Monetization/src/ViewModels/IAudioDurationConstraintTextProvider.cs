/*
 * Holds five settable strings for an audio duration limit notice: a header, three body pieces and
 * a button caption.
 */
namespace Monetization.ViewModels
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
