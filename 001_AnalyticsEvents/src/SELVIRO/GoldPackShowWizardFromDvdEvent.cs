using System;

namespace Analytics.Events.SELVIRO
{
    /// <summary>
    /// The gold pack wizard opened from the DVD menu; sent once per wizard session.
    /// </summary>
    public class GoldPackShowWizardFromDvdEvent : IEvent, IWizardSessionId
    {
        public GoldPackShowWizardFromDvdEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
