/*
 * Incomplete feature that is on when the command line gives the
 * DoNotCacheActivationRequestsFeature option a string value.
 */
using Common;

namespace Toggling
{
    public class DoNotCacheActivationRequestsFeature : CommandLineBasedIncompleteFeature
    {
        public DoNotCacheActivationRequestsFeature() : base("DoNotCacheActivationRequestsFeature")
        {
        }
    }
}
