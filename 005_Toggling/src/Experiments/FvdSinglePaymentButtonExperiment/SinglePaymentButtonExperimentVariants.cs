/*
 * Two variants; Enabled, listed first, is the enum's default value.
 */
namespace Toggling.Experiments.FvdSinglePaymentButtonExperiment
{
    public enum SinglePaymentButtonExperimentVariants
    {
        Enabled,
        Disabled
    }
}
