// Replaces part of the maker's shared framework: the environments a host runs in.
namespace Common.Tools
{
    public enum ApplicationEnvironment
    {
        Production,
        Staging
    }
}
