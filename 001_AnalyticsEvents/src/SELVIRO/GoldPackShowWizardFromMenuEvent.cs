using System;

namespace Analytics.Events.SELVIRO
{
    /// <summary>
    /// The gold pack wizard opened from the menu; sent once per wizard session.
    /// </summary>
    public class GoldPackShowWizardFromMenuEvent : IEvent, IWizardSessionId
    {
        public GoldPackShowWizardFromMenuEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
