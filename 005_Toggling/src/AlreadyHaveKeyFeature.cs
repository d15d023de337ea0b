/*
 * Incomplete feature that is on when the command line gives the AlreadyHaveKeyFeature option a
 * string value.
 */
using Common;

namespace Toggling
{
    public class AlreadyHaveKeyFeature : CommandLineBasedIncompleteFeature
    {
        public AlreadyHaveKeyFeature() : base("AlreadyHaveKeyFeature")
        {
        }
    }
}
