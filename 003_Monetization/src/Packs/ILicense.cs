namespace Monetization.Packs
{
    /// <summary>
    /// value, which used to verify if pack is activated
    /// </summary>
    public interface ILicense
    {
        /// <summary>
        /// true, if it is legal key
        /// </summary>
        bool IsKeyValid();
        /// <summary>
        /// true, if key is expired
        /// </summary>
        bool IsKeyExpired();
        /// <summary>
        /// true, if key in blacklist
        /// </summary>
        bool IsKeyBlacklisted();
        /// <summary>
        /// true, if key is activated on another PC
        /// </summary>
        bool IsKeyActivatedOnAnotherPC();
        /// <summary>
        /// value of key
        /// </summary>
        string Key { get; }
        /// <summary>
        /// shows if key can be activated on current PC
        /// </summary>
        bool CanBeUsedOnThisPc { get; }
    }
}
