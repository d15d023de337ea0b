/*
 * Declares the PayPal-versus-FastSpring experiment by passing its variants, croupier, storage and
 * converter to the generic Experiment base under a fixed storage key.
 */
using Toggling.Experiments;

namespace Monetization.Payments.Experiment.PaypalVsFastspring
{
    public class PaypalVsFastspringExperiment :  Experiment<IExperimentVariants<PaypalVsFastspringExperimentVariants>, PaypalVsFastspringExperimentVariants>
    {
        /// <summary>
        /// Storage key handed to the base; a different key reads different saved data.
        /// </summary>
        private const string StorageKey = "paypalvsfastspring";

        public PaypalVsFastspringExperiment(IExperimentVariants<PaypalVsFastspringExperimentVariants> variants, ICroupier<PaypalVsFastspringExperimentVariants> croupier, IVariantStorage storage, IVariantsStringConverter<PaypalVsFastspringExperimentVariants> converter) : base(variants, croupier, storage, converter, StorageKey)
        {
        }
    }
}
