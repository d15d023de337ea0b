/*
 * Declares a feature that passes "FreeFvdFeature" to the CommandLineBasedIncompleteFeature base
 * constructor.
 */
namespace Toggling
{
    
    public class FreeFvdFeature : CommandLineBasedIncompleteFeature
    {
        public FreeFvdFeature()
            : base("FreeFvdFeature")
        { }
    }
}
