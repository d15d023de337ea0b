/*
 * Specializes the generic experiment base for PayPalButtonWithPaymentWayByFastspringVariants,
 * contributing only the constant key "fakepaypalbutton2"; variants, croupier, storage and
 * converter come from the caller and pass to the base unchanged.
 */
namespace Toggling.Experiments.FakePaypalButton {
    public class PayPalButtonWithPaymentWayByFastspringExperiment : Experiment<IExperimentVariants<PayPalButtonWithPaymentWayByFastspringVariants>,
        PayPalButtonWithPaymentWayByFastspringVariants> {
        private const string StorageKey = "fakepaypalbutton2";

        public PayPalButtonWithPaymentWayByFastspringExperiment(IExperimentVariants<PayPalButtonWithPaymentWayByFastspringVariants> variants,
            ICroupier<PayPalButtonWithPaymentWayByFastspringVariants> croupier,
            IExperimentVariantStorage storage,
            IVariantsStringConverter<PayPalButtonWithPaymentWayByFastspringVariants> converter) :
            base(variants, croupier, storage, converter, StorageKey) {
        }
    }
}
