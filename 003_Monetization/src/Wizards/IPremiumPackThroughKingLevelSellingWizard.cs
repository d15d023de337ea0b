/*
 * Handles offer, close and enter-key results; Start begins the wizard and Completed marks its end.
 */
using System;
using Monetization.ResultHandlers;

namespace Monetization.Wizards
{
    public interface IPremiumPackThroughKingLevelSellingWizard:IOfferResultHandler,ICloseHandler,IEnterKeyResultHandler
    {
        event Action Completed;
        void Start();
    }
}
