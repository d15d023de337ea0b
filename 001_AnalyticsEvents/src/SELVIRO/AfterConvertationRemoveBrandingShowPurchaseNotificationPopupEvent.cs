/*
 * Declares an empty class implementing IEvent, so it carries no fields or data.
 */
namespace Analytics.Events.SELVIRO
{
    public class AfterConvertationRemoveBrandingShowPurchaseNotificationPopupEvent : IEvent
    {
    }
}
