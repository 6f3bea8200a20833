/*
 * Announces a newly selected market, optionally with a side, an amount and an origin.
 */
using System;
using GALVENO.Services.CiPrism;
using SolnoTix.Services.Origins;

namespace SolnoTix.TerminalModule.Business.Events
{
    public class SelectedMarkerChangedEventArgs : EventArgs
    {
        private readonly bool? _isBuy;

        public int MarketId { get; }

        public bool? IsBuy => _isBuy;

        public decimal? Amount { get; }

        public Origin Origin { get; }

        /// <summary>
        /// Selection-only form: IsBuy stays null and Origin keeps its default value, so a null
        /// IsBuy marks an event raised without a side.
        /// </summary>
        public SelectedMarkerChangedEventArgs(int marketId, decimal? amount = null)
        {
            MarketId = marketId;
            _isBuy = null;
            Amount = amount;
        }

        /// <summary>
        /// The full form always sets a side, so IsBuy is never null here.
        /// </summary>
        public SelectedMarkerChangedEventArgs(int marketId, bool isBuy, decimal? amount, Origin origin)
        {
            MarketId = marketId;
            _isBuy = isBuy;
            Amount = amount;
            Origin = origin;
        }
    }

    public class SelectedMarkerChangedEvent : CiPubSubEvent<SelectedMarkerChangedEventArgs>
    {
    }
}
