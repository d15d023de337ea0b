/*
 * Incomplete feature that is on when the command line gives the
 * RemoveBrandingPopupAfterConvertationFeature option a string value.
 */
using Common;

namespace Toggling
{
    // ReSharper disable once InconsistentNaming
    public class RemoveBrandingPopupAfterConvertationFeature : CommandLineBasedIncompleteFeature
    {
        public RemoveBrandingPopupAfterConvertationFeature() : base("RemoveBrandingPopupAfterConvertationFeature")
        {
        }
    }
}
