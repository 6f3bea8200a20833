/*
 * Maps two signal series onto the inherited open and close triggers for one bar. A long signal
 * opens a buy when none is held and closes any held sell, and a short signal does the reverse.
 * Subclasses fill LongSignal and ShortSignal, then call SetBuySellTriggers with that bar's index.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo
{
	public abstract class ExtendedTradingSystem : TradableTradingSystem
	{
		[Trigger("Long Signal")]
		[Graphics(Symbol.ArrowUp, OutputColor.Blue, SymbolLocation.Below)]
		[Alert("Long signal detected!", "others")]
		public virtual ITriggerDataSeries LongSignal { get; set; }
		
		[Trigger("Short Signal")]
		[Graphics(Symbol.ArrowDown, OutputColor.Red, SymbolLocation.Above)]
		[Alert("Short signal detected!", "others")]
		public virtual ITriggerDataSeries ShortSignal { get; set; }

		protected void SetBuySellTriggers(int index)
		{
			SetBuyTriggers(index);
			SetSellTriggers(index);
		}

		private void SetBuyTriggers(int index)
		{
			// Position counts are read when this runs, so with no buy open CloseBuy is false
			// whatever ShortSignal holds.
			OpenBuy[index] = ((Trading.GetBuyPositionCount() == 0) && LongSignal[index]);
			CloseBuy[index] = ((Trading.GetBuyPositionCount() > 0) && ShortSignal[index]);
		}

		private void SetSellTriggers(int index)
		{
			OpenSell[index] = ((Trading.GetSellPositionCount() == 0) && ShortSignal[index]);
			CloseSell[index] = ((Trading.GetSellPositionCount() > 0) && LongSignal[index]);
		}
	}
}
