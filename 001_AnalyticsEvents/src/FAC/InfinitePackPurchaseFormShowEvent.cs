/*
 * Event holding only the wizard session Guid given to its constructor, exposed read-only through
 * IWizardSessionId.
 */
using System;

namespace Analytics.Events.FAC {
    public class InfinitePackPurchaseFormShowEvent : IEvent, IWizardSessionId {
        public InfinitePackPurchaseFormShowEvent(Guid wizardSessionId) {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
