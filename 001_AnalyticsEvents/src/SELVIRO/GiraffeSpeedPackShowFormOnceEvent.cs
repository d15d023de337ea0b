using System;

namespace Analytics.Events.SELVIRO
{
    /// <summary>
    /// The speed pack form shown; sent once per wizard session.
    /// </summary>
    public class GiraffeSpeedPackShowFormOnceEvent : IEvent, IWizardSessionId
    {
        public GiraffeSpeedPackShowFormOnceEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
