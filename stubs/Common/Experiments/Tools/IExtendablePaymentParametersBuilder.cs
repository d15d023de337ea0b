// Replaces part of the maker's shared framework: the host hands in what adds the payment experiment to its payment parameters.
namespace Common.Experiments.Tools
{
    public interface IExtendablePaymentParametersBuilder
    {
        void AppendExperimentInfo(PaymentExperimentInfo experimentInfo);
    }
}
