using System;
using System.Reflection;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Core.Adapters
{
    /// <summary>
    /// Series adapters whose property holds a trigger data series.
    /// </summary>
    [Serializable]
    public abstract class TriggerSeriesPropertyAdapter<TAttribute> : SeriesPropertyAdapter<TAttribute, ITriggerDataSeries>, ITriggerBase where TAttribute : class
    {
        protected TriggerSeriesPropertyAdapter(object obj, PropertyInfo property) : base(obj, property)
        {
        }

        /// <summary>
        /// Describes the property of an algorithm type alone, with no instance and so no series.
        /// </summary>
        protected TriggerSeriesPropertyAdapter(PropertyInfo property) : base(null, property)
        {
        }
    }
}
