using System;

namespace Monetization.Packs
{
    /// <summary>
    /// Carries the licence key a state machine was fired with.
    /// </summary>
    public class KeyChangedEventArgs : EventArgs
    {
        public KeyChangedEventArgs(string key)
        {
            Key = key;
        }

        public string Key { get; }
    }
}
