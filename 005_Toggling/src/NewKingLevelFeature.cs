/*
 * Incomplete feature that is on when the command line gives the NewKingLevelFeature option a
 * string value.
 */
using Common;

namespace Toggling
{
    // ReSharper disable once InconsistentNaming
    public class NewKingLevelFeature : CommandLineBasedIncompleteFeature
    {
        public NewKingLevelFeature() : base("NewKingLevelFeature")
        {
        }
    }
}
