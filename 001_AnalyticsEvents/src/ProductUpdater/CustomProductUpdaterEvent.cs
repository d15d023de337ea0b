/*
 * Holds caller-supplied category and action strings, so arbitrary category and action pairs can be
 * recorded without a dedicated class for each.
 */
namespace Analytics.Events.ProductUpdater
{
    public class CustomProductUpdaterEvent : IEvent
    {
        public string Category { get; }
        public string Action { get; }

        public CustomProductUpdaterEvent(
            string category,
            string action)
        {
            Category = category;
            Action = action;
        }
    }
}
