/*
 * Event combining a RemoveBrandingInApp variant, an unlimited flag and a payment system name, all
 * fixed at construction.
 */
using Toggling.Experiments.RemoveBrandingInApp;

namespace Analytics.Events.SELVIRO
{
    public class RemoveBrandingInAppExperimentPaySelectedEvent : IEvent
    {
        public RemoveBrandingInAppExperimentPaySelectedEvent(
            RemoveBrandingInAppExperimentVariants variant,
            bool isUnlimited,
            string paymentSystem)
        {
            Variant = variant;
            IsUnlimited = isUnlimited;
            PaymentSystem = paymentSystem;
        }

        public RemoveBrandingInAppExperimentVariants Variant { get; }

        public bool IsUnlimited { get; }

        /// <summary>
        /// A free-form string rather than an enum, so any value, null included, is kept as passed.
        /// </summary>
        public string PaymentSystem { get; }
    }
}
