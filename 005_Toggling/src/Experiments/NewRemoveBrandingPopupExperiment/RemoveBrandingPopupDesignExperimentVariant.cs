/*
 * Two variants; the new design is listed first, so it is the default value.
 */
namespace Toggling.Experiments.NewRemoveBrandingPopupExperiment
{
    public enum RemoveBrandingPopupDesignExperimentVariant
    {
        RemoveBrandingPopupNewDesign, RemoveBrandingPopupOldDesign
    }
}
