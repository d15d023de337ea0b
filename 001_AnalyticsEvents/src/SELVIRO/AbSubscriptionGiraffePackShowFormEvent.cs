/*
 * Holds a pack name and a double price along with a wizard session Guid, which is exposed through
 * IWizardSessionId like the other session-tagged events.
 */
using System;

namespace Analytics.Events.SELVIRO
{
    public class AbSubscriptionGiraffePackShowFormEvent : IEvent, IWizardSessionId
    {
        public AbSubscriptionGiraffePackShowFormEvent(
            Guid wizardSessionId,
            string packName,
            double price)
        {
            WizardSessionId = wizardSessionId;
            PackName = packName;
            Price = price;
        }

        public Guid WizardSessionId { get; }
        public double Price { get; }
        public string PackName { get; }
    }
}
