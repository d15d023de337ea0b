// Replaces part of the maker's shared framework: the statistics sender a host hands in.
// Only the members the parts call are declared.
namespace Common.Statistics
{
    public interface IStatisticsCollector
    {
        void SendMessage();
    }
}
