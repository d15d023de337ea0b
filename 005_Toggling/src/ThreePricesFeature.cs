/*
 * Subclasses CommandLineBasedIncompleteFeature, adding nothing but the fixed name
 * "ThreePricesFeature" passed to the base constructor.
 */
namespace Toggling
{
    public class ThreePricesFeature : CommandLineBasedIncompleteFeature
    {
        public ThreePricesFeature()
            : base("ThreePricesFeature")
        { }
    }
}
