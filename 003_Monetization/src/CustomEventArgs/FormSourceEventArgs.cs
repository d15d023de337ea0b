/*
 * Event data that carries which purchase form source raised an event; the value is fixed at
 * construction and read-only.
 */
using System;
using Monetization.Wizards;

namespace Monetization.CustomEventArgs
{
    public class FormSourceEventArgs : EventArgs
    {
        public FormSourceEventArgs(RemoveBrandingPackPurchaseFormSource source)
        {
            FormSource = source;
        }

        public RemoveBrandingPackPurchaseFormSource FormSource { get; }
    }
}
