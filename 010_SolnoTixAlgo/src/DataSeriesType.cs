/*
 * Names the price series a strategy can request; three members carry readable display text through
 * Description attributes.
 */
using System.ComponentModel;

namespace SolnoTix.Algo
{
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
        WeightedClose
    }
}
