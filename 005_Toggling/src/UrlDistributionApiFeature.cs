/*
 * Subclasses CommandLineBasedIncompleteFeature, adding nothing but the fixed name
 * "UrlDistributionApiFeature" passed to the base constructor.
 */
namespace Toggling
{
    public class UrlDistributionApiFeature : CommandLineBasedIncompleteFeature
    {
        public UrlDistributionApiFeature()
            : base("UrlDistributionApiFeature")
        { }
    }
}
