/*
 * Bar-value series read at an offset: index returns the bar at index plus the shift, or NaN when
 * that position is outside 0 to Count - 1. Example: with shift 2, index 3 reads bar 5.
 */
using System;
using System.Collections.Generic;
using IxneDor.Diagnostics;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo;

namespace SolnoTix.Charts.Services.Indicators.Implementations
{
    public class ShiftedBarDataSeries : BarDataSeries
    {
        private readonly int _shift;

        public ShiftedBarDataSeries(IList<IDataBar> bars, DataSeriesType type, int shift)
            : base(bars, type)
        {
            _shift = shift;
        }

        public override double this[int index]
        {
            get
            {
                if (index + _shift >= 0 && (index + _shift < Count))
                {
                    return Bars[(index + _shift)].GetValue(Type);
                }

                return double.NaN;
            }
        }
    }
}
