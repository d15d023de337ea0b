using System;

namespace Analytics.Events.SELVIRO
{
    /// <summary>
    /// The gold pack wizard opened from the custom watermark; sent once per wizard session.
    /// </summary>
    public class GoldPackShowWizardFromCustomWatermarkEvent : IEvent, IWizardSessionId
    {
        public GoldPackShowWizardFromCustomWatermarkEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
