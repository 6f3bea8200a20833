/*
 * Result of TradingCalculationsService.AmalgamatePositions. IsBuy is null when positions differ in
 * side, and the knockout fields stay null without a knockout level.
 */
namespace SolnoTix
{
	public class AmalgamatedPosition
	{
		public decimal NetSum { get; internal set; }
        public bool? IsBuy { get; internal set; }

        public decimal OpenPrice { get; internal set; }

        public decimal? KnockoutOpenPrice { get; internal set; }

        public decimal? KnockoutLevel { get; internal set; }

		public Money OpenTradeEquity { get; internal set; }
	}
}
