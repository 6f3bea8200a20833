using System.ComponentModel;
using SolnoTix.Algo.TradingSystems;

namespace SolnoTix.Algo
{
	/// <summary>
	/// The Ha members select Heikin-Ashi values. The last three are derived prices, and their
	/// Description text is what users see.
	/// </summary>
	public enum DataSeriesType
	{
		High,
		Low,
		Open,
		Close,
		HaHigh,
		HaLow,
		HaOpen,
		HaClose,
        [Description("Median Price")]
        MedianPrice,
        [Description("Typical Price")]
        TypicalPrice,
        [Description("Weighted Close")]
        WeightedClose,

		/// <summary>
		/// Other names of the bar prices.
		/// </summary>
		PriceClose = Close,

		PriceHigh = High,

		PriceLow = Low,

		/// <summary>
		/// Other names of the derived prices; Hl2 and ADFMedian are the median price (High + Low) / 2.
		/// </summary>
		Median = MedianPrice,

		Hl2 = MedianPrice,

		ADFMedian = MedianPrice,

		Typical = TypicalPrice,

		Weighted = WeightedClose,

		/// <summary>
		/// Names of the bar prices as whole series.
		/// </summary>
		HighSeries = High,

		LowSeries = Low,

		CloseSeries = Close
	}
}
