/*
 * An event tagged through IWizardSessionId with a session Guid that is fixed at construction and
 * has no other logic.
 */
using System;

namespace Analytics.Events.SELVIRO
{
    public class MegaPackShowWizardEvent : IEvent, IWizardSessionId
    {
        public MegaPackShowWizardEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
