namespace Toggling
{
    /// <summary>
    /// Switched on only when this name is passed on the command line, matching the class name.
    /// </summary>
    public class AfterConvertationOfferFeature : CommandLineBasedIncompleteFeature
    {
        public AfterConvertationOfferFeature()
            : base("AfterConvertationOfferFeature")
        { }
    }
}
