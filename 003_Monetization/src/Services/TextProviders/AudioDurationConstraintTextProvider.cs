/*
 * Holds the header, three body pieces and the button caption for the audio duration constraint
 * message. All five are read from the Monetization resources once, in the constructor.
 */
using Common;

namespace Monetization.Services.TextProviders
{
    public class AudioDurationConstraintTextProvider : IAudioDurationConstraintTextProvider
    {
        /// <summary>
        /// Setters are public, so a caller may replace any text after construction; the resource
        /// values are only the starting point.
        /// </summary>
        public string AudioDurationConstraintHeader { get; set; }
        public string AudioDurationConstraintBodyText_1 { get; set; }  
        public string AudioDurationConstraintBodyText_2_bold { get; set; }
        public string AudioDurationConstraintBodyText_3 { get; set; }
        public string AudioDurationConstraintBodyButton { get; set; }

        public AudioDurationConstraintTextProvider()
        {
            AudioDurationConstraintHeader = Resources.Monetization.FACInfinitePackAudioDurationConstraintHeader;
            // The body stays as three separate strings, named _1, _2_bold and _3, rather than one
            // joined sentence.
            AudioDurationConstraintBodyText_1 = Resources.Monetization.FACInfinitePackAudioDurationConstraintBodyText_1;
            AudioDurationConstraintBodyText_2_bold = Resources.Monetization.FACInfinitePackAudioDurationConstraintBodyText_2_bold;
            AudioDurationConstraintBodyText_3 = Resources.Monetization.FACInfinitePackAudioDurationConstraintBodyText_3;
            AudioDurationConstraintBodyButton = Resources.Monetization.FACInfinitePackAudioDurationConstraintBodyButton;
        }
    }
}
