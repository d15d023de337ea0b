/*
 * No properties; the type alone marks the event.
 */
namespace Analytics.Events.SELVIRO
{
    public class ClickCloseWindowButtonNewRemoveBrandingPopupExperimentEvent : IEvent
    {
    }
}
