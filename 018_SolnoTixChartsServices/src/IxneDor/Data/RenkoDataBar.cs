/*
 * One renko brick with its date, low and high bounds, and direction. GetValue maps the High and
 * Low series to Max and Min and gives NaN for any other series type.
 */
using System;
using IxneDor.Indicators.Interfaces;
using SolnoTix.Interfaces;
using SolnoTix.Algo;

namespace IxneDor.Data
{
    public class RenkoDataBar : IDataBar, IDatePoint
    {
        public DateTime Date { get; set; }

        public decimal Min { get; set; }

        public decimal Max { get; set; }

        public bool IsUp { get; set; }



        public double GetValue(DataSeriesType type)
        {
            switch (type)
            {
                case DataSeriesType.High:
                    return (double)Max;
                case DataSeriesType.Low:
                    return (double)Min;
            }

            return Double.NaN;
        }

        public override string ToString()
        {
            // A rising brick from 10 to 11 prints as "<date> Min 10 Max 11 U".
            return String.Format("{0} Min {1} Max {2} {3}", Date, Min, Max, IsUp ? "U" : "D");
        }
    }
}
