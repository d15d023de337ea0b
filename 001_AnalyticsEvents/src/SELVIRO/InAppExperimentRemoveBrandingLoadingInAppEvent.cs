/*
 * Event holding a success flag and a loading time in whole seconds.
 */
namespace Analytics.Events.SELVIRO
{
    public class InAppExperimentRemoveBrandingLoadingInAppEvent : IEvent
    {
        /// <summary>
        /// Private setters; only the constructor assigns them.
        /// </summary>
        public bool Success { get; private set; }

        public int LoadingTimeInSeconds { get; private set; }

        public InAppExperimentRemoveBrandingLoadingInAppEvent(bool success, int loadingTimeInSeconds)
        {
            Success = success;
            LoadingTimeInSeconds = loadingTimeInSeconds;
        }
    }
}
