using System;
using Monetization.Services.TextProviders.InApp;

namespace Monetization.ViewModels
{
    /// <summary>
    /// In-app payment view state: title, target URL, and a settable animation visibility flag.
    /// </summary>
    public interface IInAppPaymentViewModel
    {
        string Title { get; }
        Uri TargetUrl { get; }
        bool IsAnimationVisible { get; set; }
    }
}
