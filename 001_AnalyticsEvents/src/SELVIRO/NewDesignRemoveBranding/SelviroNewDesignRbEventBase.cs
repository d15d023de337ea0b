/*
 * An abstract base that turns an experiment flag into a Variant label once, in its constructor,
 * for every derived Rb event.
 */
namespace Analytics.Events.SELVIRO.NewDesignRemoveBranding
{
    public abstract class SelviroNewDesignRbEventBase : IEvent
    {
        protected SelviroNewDesignRbEventBase(bool isSelviroNewDesignRbExperimentEnabled)
        {
            // For example, true gives "new_design_RB" and false gives "old_design_RB". These are
            // the only two values Variant can hold.
            Variant = isSelviroNewDesignRbExperimentEnabled ? "new_design_RB" : "old_design_RB";
        }

        public string Variant { get; }
    }
}
