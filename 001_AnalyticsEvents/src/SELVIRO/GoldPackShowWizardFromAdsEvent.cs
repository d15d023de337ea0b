using System;

namespace Analytics.Events.SELVIRO
{
    /// <summary>
    /// The gold pack wizard opened from the main banner; sent once per wizard session.
    /// </summary>
    public class GoldPackShowWizardFromAdsEvent : IEvent, IWizardSessionId
    {
        public GoldPackShowWizardFromAdsEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
