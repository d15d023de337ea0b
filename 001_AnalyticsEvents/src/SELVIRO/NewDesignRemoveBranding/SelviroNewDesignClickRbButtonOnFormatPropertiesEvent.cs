/*
 * An event with no fields of its own. Its constructor flag only picks the Variant label in
 * SelviroNewDesignRbEventBase.
 */
namespace Analytics.Events.SELVIRO.NewDesignRemoveBranding
{
    public class SelviroNewDesignClickRbButtonOnFormatPropertiesEvent : SelviroNewDesignRbEventBase
    {
        public SelviroNewDesignClickRbButtonOnFormatPropertiesEvent(bool isSelviroNewDesignRbExperimentEnabled)
            : base(isSelviroNewDesignRbExperimentEnabled) { }
    }
}
