/*
 * Represents one Renko brick as a price range with a date and a direction, and exposes its bounds
 * through IDataBar.
 */
using System;
using IxneDor.Algo;
using SolnoTix.Algo;
using IxneDor.Algo.Interfaces;

namespace SolnoTix.Charts.Services.Data
{
    public class RenkoDataBar : IDataBar
    {
        public DateTime Date { get; set; }

        public Decimal Min { get; set; }

        public Decimal Max { get; set; }

        public Boolean IsUp { get; set; }

        /// <summary>
        /// Only High and Low map to values, Max and Min converted to double; any other series type
        /// yields NaN.
        /// </summary>
        public double GetValue(DataSeriesType type)
        {
            switch (type)
            {
                case DataSeriesType.High:
                    return (Double)Max;
                case DataSeriesType.Low:
                    return (Double)Min;
                default:
                    return Double.NaN;

            }
        }

        public override string ToString()
        {
            return String.Format("{0} Min {1} Max {2} {3}", Date, Min, Max, IsUp ? "U" : "D");
        }


    }
}
