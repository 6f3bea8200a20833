/*
 * Declares the four trigger series that a trading system writes to request opening or closing of
 * buy and sell positions. The attributes tag each series with its side and with whether it opens
 * or closes a position.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data
{
    public abstract class TradableTradingSystem : TradingSystem
    {
        [Trigger("Open Buy")]
        [Trading(IsBuy = true, IsOpen = true)]
        public virtual ITriggerDataSeries OpenBuy { get; set; }

        [Trigger("Close Buy")]
        [Trading(IsBuy = true, IsOpen = false)]
        public virtual ITriggerDataSeries CloseBuy { get; set; }

        [Trigger("Open Sell")]
        [Trading(IsBuy = false, IsOpen = true)]
        public ITriggerDataSeries OpenSell { get; set; }

        [Trigger("Close Sell")]
        [Trading(IsBuy = false, IsOpen = false)]
        public ITriggerDataSeries CloseSell { get; set; }
    }
}
