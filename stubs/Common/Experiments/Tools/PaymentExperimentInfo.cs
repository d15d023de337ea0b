// Replaces part of the maker's shared framework: which payment link experiment variant a product's payment uses.
namespace Common.Experiments.Tools
{
    public class PaymentExperimentInfo
    {
        public PaymentExperimentInfo(string productName, string variant)
        {
            ProductName = productName;
            Variant = variant;
        }

        public string ProductName { get; }

        public string Variant { get; }
    }
}
