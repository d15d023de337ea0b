using Monetization.Packs;

namespace Monetization.Services
{
    /// <summary>
    /// Registers packs and looks them up by type; GetPack returns them as IPack.
    /// </summary>
    public interface IPackRegistry
    {
        void AddPack<T>(T pack) where T : IPack;
        IPack GetPack<T>() where T : IPack;
    }
}
