/*
 * An event with an optional application short name. It is null whenever the caller leaves the
 * argument out.
 */
namespace Analytics.Events.SELVIRO
{
    public class ToolbarActivateKeyButtonClickedEvent : IEvent
    {
        public ToolbarActivateKeyButtonClickedEvent(string applicationShortName = null)
        {
            ApplicationShortName = applicationShortName;
        }

        public string ApplicationShortName { get; }
    }
}
