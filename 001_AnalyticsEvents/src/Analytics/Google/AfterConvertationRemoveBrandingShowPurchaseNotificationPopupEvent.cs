/*
 * Event type that implements IEvent and carries no data of its own.
 */
namespace Analytics.Google
{
    public class AfterConvertationRemoveBrandingShowPurchaseNotificationPopupEvent : IEvent
    {
    }
}
