using System;

namespace Monetization.ViewModels
{
    /// <summary>
    /// Gift screen view model exposing only a ContinuePressed event.
    /// </summary>
    public interface IGiftViewModel
    {
        event Action ContinuePressed;
    }
}
