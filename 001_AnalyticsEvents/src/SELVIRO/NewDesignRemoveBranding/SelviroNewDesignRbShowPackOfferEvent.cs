/*
 * An event that adds a caller-supplied Label string to the Variant that the base class derives
 * from the experiment flag. The Label is stored unchanged.
 */
namespace Analytics.Events.SELVIRO.NewDesignRemoveBranding
{
    public class SelviroNewDesignRbShowPackOfferEvent : SelviroNewDesignRbEventBase
    {
        public SelviroNewDesignRbShowPackOfferEvent(bool isSelviroNewDesignRbExperimentEnabled, string rbShowEventLabelFrom)
            : base(isSelviroNewDesignRbExperimentEnabled)
        {
            Label = rbShowEventLabelFrom;
        }

        public string Label { get; }
    }
}
