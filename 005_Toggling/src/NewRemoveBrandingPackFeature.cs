/*
 * Declares a feature that passes "NewRemoveBrandingPackFeature" to the
 * CommandLineBasedIncompleteFeature base constructor.
 */
namespace Toggling
{
    
    public class NewRemoveBrandingPackFeature : CommandLineBasedIncompleteFeature
    {
        public NewRemoveBrandingPackFeature()
            : base("NewRemoveBrandingPackFeature")
        { }
    }
}
