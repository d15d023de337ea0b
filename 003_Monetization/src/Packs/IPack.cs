using System;

namespace Monetization.Packs
{
    
    /// <summary>
    /// designed to represent pack
    /// </summary>
    public interface IPack
    {
        /// <summary>
        /// Activates pack with input key
        /// </summary>
        /// <param name="key">key to activate pack with</param>
        void Activate(string key);
        /// <summary>
        /// true if pack is installed into SELVIRO desktop
        /// </summary>
        bool IsInstalled { get; }

        /// <summary>
        /// license if pack activation object
        /// </summary>
        ILicense GetLicense();
        
        /// <summary>
        /// event is fired when pack is activated and we sure that it installed
        /// </summary>
        event Action<IPack> Activated;
    }
    
}
