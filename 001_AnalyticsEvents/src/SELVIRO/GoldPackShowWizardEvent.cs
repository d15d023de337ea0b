using System;

namespace Analytics.Events.SELVIRO
{
    /// <summary>
    /// Opens a gold pack wizard session whose id links later purchase clicks.
    /// </summary>
    public class GoldPackShowWizardEvent : IEvent, IWizardSessionId
    {
        public GoldPackShowWizardEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
