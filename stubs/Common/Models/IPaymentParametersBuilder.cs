// Replaces part of the maker's shared framework: extra parameters the host adds to payment links (handed in by the host).
namespace Common.Models
{
    public interface IPaymentParametersBuilder
    {
        void SetAdditionalParameter(string name, string value);

        void RemoveAdditionalParameter(string name);
    }
}
