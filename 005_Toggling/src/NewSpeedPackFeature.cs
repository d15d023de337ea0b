/*
 * Supplies the fixed name "NewSpeedPackFeature" to its base constructor and adds nothing else.
 */
namespace Toggling
{
    public class NewSpeedPackFeature : CommandLineBasedIncompleteFeature
    {
        public NewSpeedPackFeature()
            : base("NewSpeedPackFeature") { }
    }
}
