/*
 * An event keyed by a wizard session Guid whose equality rests only on that Guid, so instances
 * from one session compare equal.
 */
using System;
using System.Collections.Generic;

namespace Analytics.Events.SELVIRO
{
    public class RemoveBrandingPackShowWizardFromMenuEvent : IEvent, IWizardSessionId
    {
        public RemoveBrandingPackShowWizardFromMenuEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }

        /// <summary>
        /// Returns false when obj is null or cannot be cast to this type with as. Otherwise the
        /// Guids are compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            var @event = obj as RemoveBrandingPackShowWizardFromMenuEvent;
            return @event != null &&
                   WizardSessionId.Equals(@event.WizardSessionId);
        }

        /// <summary>
        /// Adds a fixed seed to the Guid's hash, so equal Guids give equal hashes, matching Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return -1268064950 + EqualityComparer<Guid>.Default.GetHashCode(WizardSessionId);
        }
    }
}
