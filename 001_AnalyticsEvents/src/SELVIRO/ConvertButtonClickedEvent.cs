/*
 * Event pairing a group name with a ToTv experiment variant; both are read-only once the
 * constructor sets them.
 */
using Toggling.Experiments.ToTvExperiment;

namespace Analytics.Events.SELVIRO
{
    public class ConvertButtonClickedEvent: IEvent
    {
        public ConvertButtonClickedEvent(string groupName, ToTvExperimentVariants variant)
        {
            GroupName = groupName;
            ToTvButtonExperimentVariant = variant;
        }

        /// <summary>
        /// Stored as given, null included.
        /// </summary>
        public string GroupName { get; }

        public ToTvExperimentVariants ToTvButtonExperimentVariant { get; }
    }
}
