/*
 * Series of bool values built on DataSeriesBase<bool>. It is either created at a set initial size
 * or filled from given values, and both constructors pass false as the base's second argument.
 */
using System.Collections.Generic;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Utilities
{
    public class TriggerDataSeries : DataSeriesBase<bool>, ITriggerDataSeries
    {
        public TriggerDataSeries(int initialSize)
            : base(initialSize, false)
        {
        }

        public TriggerDataSeries(IList<bool> values)
            : base(values, false)
        {
        }
    }
}
