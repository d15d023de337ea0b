/*
 * An IEvent type with no properties, so its type alone tells what happened.
 */
namespace Analytics.Events.SELVIRO
{
    public class UnblockMp3PopupCloseEvent : IEvent
    {
        public UnblockMp3PopupCloseEvent()
        {
        }
    }
}
