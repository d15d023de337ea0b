/*
 * An event whose only data is the custom-watermark flag, passed straight to the
 * CustomWatermarkTaggedEvent base.
 */
namespace Analytics.Events.SELVIRO
{
    public class GoldPackPayPalUnlimitedClickEvent : CustomWatermarkTaggedEvent
    {
        public GoldPackPayPalUnlimitedClickEvent(bool isCustomWatermark)
            : base(isCustomWatermark)
        {
        }
    }
}
