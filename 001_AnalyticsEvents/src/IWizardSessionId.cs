/*
 * Lets different event types expose a read-only wizard session Guid through one shared contract.
 */
using System;

namespace Analytics.Events {
    public interface IWizardSessionId {
        Guid WizardSessionId { get; }
    }
}
