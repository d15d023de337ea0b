/*
 * An event carrying the design variant of the NewRemoveBrandingPopupExperiment that was in effect
 * when the popup showed.
 */
using Toggling.Experiments;
using NewRemoveBrandingPopupExperiment = Toggling.Experiments.NewRemoveBrandingPopupExperiment;

namespace Analytics.Events.SELVIRO
{
    /// <summary>
    /// The variant uses that experiment's nested enum type, named in short form through the alias
    /// directive.
    /// </summary>
    public class ShowRemoveBrandingPopupWithExperimentEvent : IEvent
    {
        public NewRemoveBrandingPopupExperiment.RemoveBrandingPopupDesignExperimentVariant DesignExperimentVariant
        {
            get;
        }

        /// <summary>
        /// The variant is stored as given and cannot change afterwards.
        /// </summary>
        public ShowRemoveBrandingPopupWithExperimentEvent(NewRemoveBrandingPopupExperiment.RemoveBrandingPopupDesignExperimentVariant designExperimentVariant)
        {
            DesignExperimentVariant = designExperimentVariant;
        }
    }
}
