/*
 * Settable color values, held as strings, for arrows, price moves and closed markets.
 */
namespace SolnoTix.Services
{
	public interface ICiColors
	{
		string ArrowUpColor { get; set; }
		string ArrowDownColor { get; set; }
		string PriceUpColor { get; set; }
		string PriceDownColor { get; set; }
		string ClosedMarketColor { get; set; }
	}
}
