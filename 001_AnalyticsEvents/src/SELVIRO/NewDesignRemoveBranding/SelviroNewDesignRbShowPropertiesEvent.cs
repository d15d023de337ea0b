/*
 * An event that inherits only the Variant label, which the base constructor derives from the
 * experiment flag.
 */
namespace Analytics.Events.SELVIRO.NewDesignRemoveBranding
{
    public class SelviroNewDesignRbShowPropertiesEvent : SelviroNewDesignRbEventBase
    {
        public SelviroNewDesignRbShowPropertiesEvent(bool isSelviroNewDesignRbExperimentEnabled)
            : base(isSelviroNewDesignRbExperimentEnabled) { }
    }
}
