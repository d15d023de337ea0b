/*
 * Asks the experiment provider for a card payment experiment and keeps the last variant per
 * product in storage. A stored variant is passed back on the next request, and a new non-empty
 * variant replaces it.
 */
using Common.Tools.PaymentLinkExperiments;

namespace Monetization.Payments.PaymentExperiment
{
    public class FastSpringPaymentExperimentRetriever : IPaymentExperimentRetriever
    {
        private readonly IExperimentProvider _experimentProvider;
        private readonly IPaymentLinkExperimentsStorage _paymentLinkExperimentsStorage;

        public FastSpringPaymentExperimentRetriever(IExperimentProvider experimentProvider,
            IPaymentLinkExperimentsStorage paymentLinkExperimentsStorage)
        {
            _experimentProvider = experimentProvider;
            _paymentLinkExperimentsStorage = paymentLinkExperimentsStorage;
        }

        public PaymentExperiment GetExperiment(string productName, double paymentAmount, string country, string referrer)
        {
            var containsExperiment = _paymentLinkExperimentsStorage.Contains(productName);
            // An empty experiment value is passed when nothing is stored.
            var experimentValue = string.Empty;

            if (containsExperiment)
            {
                experimentValue = _paymentLinkExperimentsStorage.GetExperimentValue(productName);
            }

            // The payment button is always "card" here.
            var fastSpringPaymentExperiment = _experimentProvider.ProvideExperiment(productName, "card", paymentAmount, country,
                referrer, experimentValue);

            var experimentVariant = fastSpringPaymentExperiment.Variant;

            // An empty variant leaves storage untouched; a variant equal to the stored one is not
            // rewritten.
            if (!string.IsNullOrEmpty(experimentVariant))
            {
                if (!containsExperiment ||
                    !_paymentLinkExperimentsStorage.GetExperimentValue(productName).Equals(experimentVariant))
                {
                    _paymentLinkExperimentsStorage.SaveExperiment(productName, experimentVariant);
                }
            }

            return fastSpringPaymentExperiment;
        }
    }
}
