/*
 * An event that exposes, through IWizardSessionId, the wizard session Guid given to its
 * constructor, which is immutable afterwards.
 */
using System;

namespace Analytics.Events.SELVIRO
{
    public class MegaPackPayPalUnlimitedClickEvent : IEvent, IWizardSessionId
    {
        public MegaPackPayPalUnlimitedClickEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
