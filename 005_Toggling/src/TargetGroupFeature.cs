/*
 * Declares a feature that hands "TargetGroupFeature" to its CommandLineBasedIncompleteFeature base
 * constructor.
 */
namespace Toggling
{
    
    public class TargetGroupFeature : CommandLineBasedIncompleteFeature
    {
        public TargetGroupFeature()
            : base("TargetGroupFeature")
        { }
    }
}
