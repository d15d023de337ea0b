/*
 * Two values used as the type argument of PreselectedSubscriptionExperiment.
 */
namespace Toggling.Experiments.PreselectedSubscription {
    public enum PreselectedSubscriptionExperimentVariants {
        Paid, Subscription
    }
}
