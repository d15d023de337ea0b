// Replaces part of the maker's shared framework: reports an activated licence key (handed in by the host).
namespace Common.Models
{
    public interface IKeyActivationStatisticsSender
    {
        void SendKeyActivation(string key);
    }
}
