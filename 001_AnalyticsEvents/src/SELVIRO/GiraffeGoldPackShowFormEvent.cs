/*
 * An event tagged through IWizardSessionId with a session Guid that is fixed at construction and
 * has no other logic.
 */
using System;

namespace Analytics.Events.SELVIRO
{
    public class GiraffeGoldPackShowFormEvent : IEvent, IWizardSessionId
    {
        public GiraffeGoldPackShowFormEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
