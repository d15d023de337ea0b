using System;

namespace Monetization.Packs.Downloader
{
    /// <summary>
    /// Tells whether the barrier was shown before the offer.
    /// </summary>
    public class OfferShownEventArgs : EventArgs
    {
        public OfferShownEventArgs(bool barrierWasShow)
        {
            BarrierWasShow = barrierWasShow;
        }

        public bool BarrierWasShow { get; }
    }
}
