/*
 * An event pairing a wizard session Guid, exposed through IWizardSessionId, with a free-form offer
 * type string. Both are set once and not validated.
 */
using System;

namespace Analytics.Events.SELVIRO
{
    public class WebPackFastspringClickEvent : IEvent, IWizardSessionId
    {
        public WebPackFastspringClickEvent(Guid wizardSessionId, string offerType)
        {
            WizardSessionId = wizardSessionId;
            OfferType = offerType;
        }

        public Guid WizardSessionId { get; }
        public string OfferType { get; }
    }
}
