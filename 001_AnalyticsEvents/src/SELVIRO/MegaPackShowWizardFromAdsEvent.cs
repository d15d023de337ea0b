/*
 * An event keyed by a wizard session Guid whose equality depends on that Guid alone, so two
 * instances from the same session count as equal.
 */
using System;
using System.Collections.Generic;

namespace Analytics.Events.SELVIRO
{
    public class MegaPackShowWizardFromAdsEvent : IEvent, IWizardSessionId
    {
        public MegaPackShowWizardFromAdsEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }

        /// <summary>
        /// Returns false when obj is null or cannot be cast to this type with as. Otherwise it
        /// compares the Guids.
        /// </summary>
        public override bool Equals(object obj)
        {
            var @event = obj as MegaPackShowWizardFromAdsEvent;
            return @event != null &&
                   WizardSessionId.Equals(@event.WizardSessionId);
        }

        /// <summary>
        /// Adds a fixed seed to the Guid's hash, so equal Guids give equal hashes, as Equals
        /// requires.
        /// </summary>
        public override int GetHashCode()
        {
            return -1268064950 + EqualityComparer<Guid>.Default.GetHashCode(WizardSessionId);
        }
    }
}
