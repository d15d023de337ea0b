/*
 * Event tied to a wizard session through IWizardSessionId and carrying a real-PayPal-button flag;
 * the constructor takes the session Guid first, and both values stay fixed.
 */
using System;

namespace Analytics.Events.SELVIRO
{
    public class FakePayPalButtonGiraffeSpeedPackShowFormOnceEvent : IEvent, IWizardSessionId
    {
        public FakePayPalButtonGiraffeSpeedPackShowFormOnceEvent(Guid wizardSessionId, bool isRealPayPalButton)
        {
            WizardSessionId = wizardSessionId;
            IsRealPayPalButton = isRealPayPalButton;
        }

        public Guid WizardSessionId { get; }

        public bool IsRealPayPalButton { get; }
    }
}
