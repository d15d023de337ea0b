namespace Monetization.Packs
{
    /// <summary>
    /// creates pack
    /// </summary>
    public interface IPackFactory
    {
        /// <summary>
        /// creates pack
        /// </summary>
        IPack CreateInstance();
    }
}
