/*
 * Exposes All as an ITradingUtility through the Trading property.
 */
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo
{
	public abstract class TradingSystem : Algorithm
	{
		public ITradingUtility Trading
		{
			get { return All; }
		}
	}
}
