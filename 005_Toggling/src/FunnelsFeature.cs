/*
 * Declares a feature that hands "FunnelsFeature" to its CommandLineBasedIncompleteFeature base
 * constructor.
 */
namespace Toggling
{
    
    public class FunnelsFeature : CommandLineBasedIncompleteFeature
    {
        public FunnelsFeature()
            : base("FunnelsFeature")
        { }
    }
}
