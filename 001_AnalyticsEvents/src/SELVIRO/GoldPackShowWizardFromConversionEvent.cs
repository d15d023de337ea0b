using System;

namespace Analytics.Events.SELVIRO
{
    /// <summary>
    /// The gold pack wizard opened after a conversion; sent once per wizard session.
    /// </summary>
    public class GoldPackShowWizardFromConversionEvent : IEvent, IWizardSessionId
    {
        public GoldPackShowWizardFromConversionEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
