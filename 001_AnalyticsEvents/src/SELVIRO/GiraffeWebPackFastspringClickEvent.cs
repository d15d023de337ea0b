/*
 * An event holding a wizard session Guid, reachable through IWizardSessionId, together with a
 * free-form offer type string. Both are fixed at construction and neither is validated.
 */
using System;

namespace Analytics.Events.SELVIRO
{
    public class GiraffeWebPackFastspringClickEvent : IEvent, IWizardSessionId
    {
        public GiraffeWebPackFastspringClickEvent(Guid wizardSessionId, string offerType)
        {
            WizardSessionId = wizardSessionId;
            OfferType = offerType;
        }

        public Guid WizardSessionId { get; }
        public string OfferType { get; }
    }
}
