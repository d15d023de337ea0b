/*
 * Immutable pair of variant name and payment link, set once in the constructor.
 */
namespace Monetization.Payments.PaymentExperiment
{
    public class PaymentExperiment
    {
        public PaymentExperiment(string variant, string link)
        {
            Variant = variant;
            Link = link;
        }

        public string Variant { get; }

        public string Link { get; }
    }
}
