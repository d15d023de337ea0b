/*
 * Member-less event class whose type alone is the payload.
 */
namespace Analytics.Events.ProductUpdater
{
    public class CloseByCrossPushOfferEvent : IEvent { }
}
