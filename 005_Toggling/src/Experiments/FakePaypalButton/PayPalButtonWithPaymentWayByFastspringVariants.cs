/*
 * Two values, Fake and Real, parameterizing the PayPal button experiment.
 */
namespace Toggling.Experiments.FakePaypalButton {
    public enum PayPalButtonWithPaymentWayByFastspringVariants {
        Fake, Real
    }
}
