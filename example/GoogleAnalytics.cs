using System;
using Analytics;
using Analytics.Google;

namespace Example
{
    /// <summary>
    /// The host's analytics: hands each event to Google Analytics and prints the events it has no hit for.
    /// </summary>
    public class GoogleAnalytics : IAnalytics
    {
        private readonly GoogleAnalyticsSender _sender;

        public GoogleAnalytics(GoogleAnalyticsSender sender)
        {
            _sender = sender;
        }

        public void HandleEvent(IEvent e)
        {
            var sent = _sender.Send(e);
            Console.WriteLine($"  [analytics] {e.GetType().Name}{(sent ? "" : " (no Google Analytics hit for it)")}");
        }
    }
}
