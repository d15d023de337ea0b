// Replaces part of the maker's shared framework: keeps each product's payment link experiment variant
// as a value of one registry key, named by the product.
namespace Common.Tools.PaymentLinkExperiments
{
    public class PaymentLinkExperimentsStorage : IPaymentLinkExperimentsStorage
    {
        private readonly Regedit _regedit;

        public PaymentLinkExperimentsStorage(Regedit regedit)
        {
            _regedit = regedit;
        }

        public bool Contains(string productName)
        {
            return _regedit.ValueExists(productName);
        }

        public string GetExperimentValue(string productName)
        {
            return _regedit.GetValue(productName);
        }

        public void SaveExperiment(string productName, string experimentValue)
        {
            _regedit.SetValue(productName, experimentValue);
        }
    }
}
