// Replaces part of the maker's shared framework: the priority of work sent to the UI thread.
namespace Common.Interfaces
{
    public enum ThreadDispatcherPriority
    {
        Background
    }
}
