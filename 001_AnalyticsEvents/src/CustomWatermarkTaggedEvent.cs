/*
 * Abstract event base holding a watermark flag that is fixed at construction and read-only
 * afterwards.
 */
using Newtonsoft.Json;

namespace Analytics.Events
{
    public abstract class CustomWatermarkTaggedEvent : IEvent
    {
        public bool IsCustomWatermark { get; }

        protected CustomWatermarkTaggedEvent(
            bool isCustomWatermark)
        {
            IsCustomWatermark = isCustomWatermark;
        }
    }
}
