namespace Toggling
{
    // toggles that disables incomplete features
    public interface IIncompleteFeature
    {
        // indicates whether the feature should be displayed
        bool IsEnabled { get; }
    }
}
