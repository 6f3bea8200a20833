/*
 * Writable double series that passes NaN to its base as the default value. HasEnoughData reports
 * whether the period values starting at index all exist and none of them is NaN.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Utilities
{
    public class IndicatorDataSeries : DataSeriesBase<double>, IIndicatorDataSeries
    {

        public IndicatorDataSeries(IList<double> data) : base(data, double.NaN)
        {
        }

        public IndicatorDataSeries(int initialSize) : base(initialSize, double.NaN)
        {
        }

        public IndicatorDataSeries() : base(new List<double>(), double.NaN)
        {
        }

        public bool HasEnoughData(int index, int period)
        {
            // For example, index 8 and period 3 with 10 stored values fails, because 11 > 10.
            if (index >= 0 && index + period > Values.Count)
            {
                return false;
            }

            // A negative index is checked against Count rather than Values.Count.
            if (index < 0 && index + period > Count)
            {
                return false;
            }

            // Any NaN in the range counts as not enough data. With a period of zero or below the
            // loop never runs, so the result is true once the bounds checks pass.
            for (int i = 0; i < period; i++)
            {
                if (double.IsNaN(this[index + i]))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
