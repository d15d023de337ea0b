/*
 * Declares a feature that hands "ConvertToTvFeature" to its CommandLineBasedIncompleteFeature base
 * constructor.
 */
namespace Toggling
{
    
    public class ConvertToTvFeature : CommandLineBasedIncompleteFeature
    {
        public ConvertToTvFeature()
            : base("ConvertToTvFeature")
        { }
    }
}
