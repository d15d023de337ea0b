/*
 * Event tying a wizard session Guid, exposed through IWizardSessionId, to a real-PayPal-button
 * flag; both are set once in the constructor.
 */
using System;

namespace Analytics.Events.SELVIRO
{
    public class SpeedPackShowFormOnceEvent : IEvent, IWizardSessionId
    {
        public SpeedPackShowFormOnceEvent(Guid wizardSessionId, bool isRealPayPalButton)
        {
            WizardSessionId = wizardSessionId;
            IsRealPayPalButton = isRealPayPalButton;
        }

        public Guid WizardSessionId { get; }

        public bool IsRealPayPalButton { get; }
    }
}
