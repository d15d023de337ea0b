/*
 * Defines a super speed pack selling wizard that is started by Start, exposes its current step as
 * a SuperSpeedPackSellingState and raises Completed. Offer, close and enter-key results reach it
 * through the handler interfaces it inherits.
 */
using System;
using Monetization.Packs;
using Monetization.ResultHandlers;

namespace Monetization.Wizards
{
    public interface ISuperSpeedPackSellingWizard
        : IOfferResultHandler,
        ICloseHandler,
        IEnterKeyResultHandler
    {
        event Action Completed;

        void Start();

        SuperSpeedPackSellingState State { get; }
    }

    /// <summary>
    /// Values number from zero in declaration order, so inserting a member shifts every later
    /// value. The members match the subtitles states name for name, but the two enums stay separate
    /// types.
    /// </summary>
    public enum SuperSpeedPackSellingState
    {
        Initial,
        Offer,
        OpenPayPalUrl,
        OpenFastSpringUrl,
        EnterKey,
        EnterKeyTyping,
        DiscountOffer,
        OpenPayPalUrlFromDiscount,
        OpenFastSpringUrlFromDiscount,
        EnterKeyFromDiscount,
        EnterKeyTypingFromDiscount,
        EnterKeyAccept,
        EnterKeyInstalled,
        SuccessDialog,
        Completed
    }
}
