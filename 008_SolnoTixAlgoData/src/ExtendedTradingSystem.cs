/*
 * Turns the LongSignal and ShortSignal series into the four trading triggers. A side is opened
 * only when no position of that side is open, and it is closed on the opposite signal.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data
{
    public abstract class ExtendedTradingSystem : TradableTradingSystem
    {
        [Trigger("Long Signal")]
        [Alert("Long signal detected!", "others")]
        public virtual ITriggerDataSeries LongSignal { get; set; }

        [Trigger("Short Signal")]
        [Alert("Short signal detected!", "others")]
        public virtual ITriggerDataSeries ShortSignal { get; set; }

        protected void SetBuySellTriggers(int index)
        {
            SetBuyTriggers(index);
            SetSellTriggers(index);
        }

        /// <summary>
        /// Example: with zero buy positions and LongSignal true, OpenBuy is set true and CloseBuy
        /// false; with one buy position and ShortSignal true, only CloseBuy is true. Both signals
        /// must already be written at the index before this runs.
        /// </summary>
        private void SetBuyTriggers(int index)
        {
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && ShortSignal[index];
        }

        private void SetSellTriggers(int index)
        {
            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && LongSignal[index];
        }
    }
}
