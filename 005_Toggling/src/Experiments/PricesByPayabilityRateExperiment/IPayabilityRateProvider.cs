/*
 * Finds a rate group asynchronously. DetermineRateAsync returns nothing, so results come only
 * through the RateDetermined or RateDeterminationFailed events, and handlers should be attached
 * before it is called.
 */
namespace Toggling.Experiments.PricesByPayabilityRateExperiment
{
    public delegate void PayabilityRateEventHandler(string rateGroup);
    public delegate void PayabilityRateFailEventHandler();

    public interface IPayabilityRateProvider
    {
        event PayabilityRateEventHandler RateDetermined;
        event PayabilityRateFailEventHandler RateDeterminationFailed;

        void DetermineRateAsync();
    }
}
