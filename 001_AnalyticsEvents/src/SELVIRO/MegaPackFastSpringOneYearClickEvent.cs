/*
 * An event that exposes, through IWizardSessionId, the wizard session Guid given to its
 * constructor, which is immutable afterwards.
 */
using System;

namespace Analytics.Events.SELVIRO
{
    public class MegaPackFastSpringOneYearClickEvent : IEvent, IWizardSessionId
    {
        public MegaPackFastSpringOneYearClickEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
