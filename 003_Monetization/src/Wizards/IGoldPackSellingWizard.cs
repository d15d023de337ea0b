/*
 * Gold pack sale wizard that handles offer, close and enter-key results. It exposes its current
 * state, raises Completed, and is started with Start.
 */
using System;
using Monetization.Packs;
using Monetization.ResultHandlers;

namespace Monetization.Wizards
{
    public interface IGoldPackSellingWizard : IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler
    {
        GoldPackSellingState State { get; }

        event Action Completed;

        void Start();
    }
}
