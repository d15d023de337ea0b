/*
 * Two variants; OnePreselected is listed first, so it is the default value.
 */
namespace Toggling.Experiments.PreselectedCrossSellItemsExperiment
{
    public enum PreselectedCrossSellItemsExperimentVariant
    {
        OnePreselected, AllPreselected
    }
}
