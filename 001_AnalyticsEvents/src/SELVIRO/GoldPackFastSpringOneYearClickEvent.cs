/*
 * An event whose only data is the custom-watermark flag, passed straight to the
 * CustomWatermarkTaggedEvent base.
 */
namespace Analytics.Events.SELVIRO
{
    public class GoldPackFastSpringOneYearClickEvent : CustomWatermarkTaggedEvent
    {
        public GoldPackFastSpringOneYearClickEvent(bool isCustomWatermark)
            : base(isCustomWatermark)
        {
        }
    }
}
