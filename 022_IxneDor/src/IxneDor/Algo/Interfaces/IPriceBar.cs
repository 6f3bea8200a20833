/*
 * Price bar with open, close, high and low and the matching Ha values.
 */
using SolnoTix.Algo;

namespace IxneDor.Algo.Interfaces
{
    public interface IPriceBar : IDataBar
    {
        decimal Open { get; }
        decimal Close { get; }
        decimal High { get; }
        decimal Low { get; }

        /// <summary>
        /// HaOpen is the only settable value, so it can be assigned after the bar exists.
        /// </summary>
        decimal HaOpen { get; set; }
        decimal HaClose { get; }
        decimal HaHigh { get; }
        decimal HaLow { get; }
    }
}
