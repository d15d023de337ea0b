/*
 * Records where an item came from and what kind of item it was, as AddedItemSource and
 * AddedItemType enum values.
 */
namespace Analytics.Events.SELVIRO
{
    public class ItemAddedFailedEvent : IEvent
    {
        public ItemAddedFailedEvent(AddedItemSource source, AddedItemType type)
        {
            Source = source;
            Type = type;
        }

        public AddedItemSource Source { get; }

        public AddedItemType Type { get; }
    }
}
