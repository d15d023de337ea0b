/*
 * Incomplete feature that is on when the command line gives the ExperimentalYoutubeParserFeature
 * option a string value.
 */
using Common;

namespace Toggling
{
    public class ExperimentalYoutubeParserFeature : CommandLineBasedIncompleteFeature
    {
        public ExperimentalYoutubeParserFeature() : base("ExperimentalYoutubeParserFeature")
        {
        }
    }
}
