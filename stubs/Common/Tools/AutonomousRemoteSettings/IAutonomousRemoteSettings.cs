// Replaces part of the maker's shared framework: the host hands in the settings text it fetched from its server.
namespace Common.Tools.AutonomousRemoteSettings
{
    public interface IAutonomousRemoteSettings
    {
        string Settings { get; }
    }
}
