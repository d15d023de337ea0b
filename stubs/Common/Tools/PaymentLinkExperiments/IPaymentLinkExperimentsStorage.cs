// Replaces part of the maker's shared framework: the payment link experiment variant kept per product.
namespace Common.Tools.PaymentLinkExperiments
{
    public interface IPaymentLinkExperimentsStorage
    {
        bool Contains(string productName);

        string GetExperimentValue(string productName);

        void SaveExperiment(string productName, string experimentValue);
    }
}
