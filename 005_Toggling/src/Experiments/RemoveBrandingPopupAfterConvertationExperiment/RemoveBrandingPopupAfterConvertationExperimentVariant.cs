/*
 * Two variants; Enabled, listed first, is the enum's default value.
 */
namespace Toggling.Experiments.RemoveBrandingPopupAfterConvertationExperiment
{
    public enum RemoveBrandingPopupAfterConvertationExperimentVariant
    {
        Enabled,
        Disabled
    }
}
