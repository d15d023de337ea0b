// Replaces part of the maker's shared framework: the host hands in which environment it runs in.
namespace Common.Tools
{
    public interface IEnvironmentProvider
    {
        ApplicationEnvironment GetEnvironment();
    }
}
