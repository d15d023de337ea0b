/*
 * Two variants; Enabled, listed first, is the enum's default value.
 */
namespace Toggling.Experiments.FvdSoftOfferwallExperiment
{
    public enum FvdSoftOfferwallExperimentVariants
    {
        Enabled,
        Disabled
    }
}
