/*
 * Immutable IEvent that also implements IWizardSessionId, carrying a wizard session Guid and a
 * single-payment-button flag, both fixed at construction and exposed through get-only properties.
 */
using System;
using Analytics;
using Toggling;

namespace Analytics.Events.SELVIRO
{
    public class SinglePaymentButtonGiraffeSpeedPackShowFormOnceEvent : IEvent, IWizardSessionId
    {
        public SinglePaymentButtonGiraffeSpeedPackShowFormOnceEvent(Guid wizardSessionId, bool isSinglePaymentButton)
        {
            WizardSessionId = wizardSessionId;
            IsSinglePaymentButton = isSinglePaymentButton;
        }

        public  Guid WizardSessionId { get; }
        public bool IsSinglePaymentButton { get; }
    }
}
