/*
 * An event exposing a wizard session Guid through IWizardSessionId, set once in the constructor
 * and read-only after that.
 */
using System;

namespace Analytics.Events.SELVIRO
{
    public class GiraffeSubtitlesPackShowFormEvent : IEvent, IWizardSessionId
    {
        public GiraffeSubtitlesPackShowFormEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
