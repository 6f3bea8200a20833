/*
 * Holds the default color strings for price and arrow display. ForexJpCiColors keeps the arrow and
 * closed-market values but swaps the price-up and price-down colors.
 */
namespace SolnoTix.Services
{
    public class CiColors : ICiColors
	{
		public string ArrowUpColor { get; set; }

        public string ArrowDownColor { get; set; }

        public string PriceUpColor { get; set; }

        public string PriceDownColor { get; set; }

        public string ClosedMarketColor { get; set; }

		public CiColors()
		{
			ArrowUpColor = "#FFFFFFFF";
			ArrowDownColor = "#FF000000";
			PriceUpColor = "#FF5272CF";
			PriceDownColor = "#FFDF4D4B";
			ClosedMarketColor = "#FFA0A0A0";
		}
	}

	public class ForexJpCiColors : CiColors
	{
		public ForexJpCiColors()
		{
			ArrowUpColor = "#FFFFFFFF";
			ArrowDownColor = "#FF000000";
			// Price-up here takes the base class's price-down value, and the reverse.
			PriceUpColor = "#FFDF4D4B";
			PriceDownColor = "#FF5272CF";
			ClosedMarketColor = "#FFA0A0A0";
		}
	}
}
