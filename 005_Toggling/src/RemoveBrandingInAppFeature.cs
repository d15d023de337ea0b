/*
 * Supplies the fixed name "RemoveBrandingInAppFeature" to its base constructor and adds nothing
 * else.
 */
namespace Toggling
{
    public class RemoveBrandingInAppFeature : CommandLineBasedIncompleteFeature
    {
        public RemoveBrandingInAppFeature()
        : base("RemoveBrandingInAppFeature") { }
    }
}
