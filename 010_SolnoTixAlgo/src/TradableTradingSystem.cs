/*
 * Declares the four trade trigger series, each tagged through the Trading attribute with its side
 * and with whether it opens or closes a position; only the buy pair is virtual.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo
{
	public abstract class TradableTradingSystem : TradingSystem
	{
		[Trading(IsBuy = true, IsOpen = true)]
		[Trigger("Open Buy")]
		public virtual ITriggerDataSeries OpenBuy { get; set; }
		
		[Trading(IsBuy = true, IsOpen = false)]
		[Trigger("Close Buy")]
		public virtual ITriggerDataSeries CloseBuy { get; set; }

		[Trading(IsBuy = false, IsOpen = true)]
		[Trigger("Open Sell")]
		public ITriggerDataSeries OpenSell { get; set; }

		[Trading(IsBuy = false, IsOpen = false)]
		[Trigger("Close Sell")]
		public ITriggerDataSeries CloseSell { get; set; }
	}
}
