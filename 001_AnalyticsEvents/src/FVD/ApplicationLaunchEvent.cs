namespace Analytics.Events.FVD
{
    /// <summary>
    /// Starts a new analytics session; the short app name and version go out as custom dimensions.
    /// </summary>
    public class ApplicationLaunchEvent : IEvent
    {
        public string ShortAppName { get; }

        public string AppVersion { get; }

        public ApplicationLaunchEvent(string shortAppName, string appVersion)
        {
            ShortAppName = shortAppName;
            AppVersion = appVersion;
        }
    }
}
