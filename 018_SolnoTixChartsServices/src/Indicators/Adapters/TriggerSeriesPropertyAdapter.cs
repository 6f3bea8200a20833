/*
 * Shared base of the alert, graphics, highlight and trading adapters: fixes the series type to
 * ITriggerDataSeries and marks the adapter as ITriggerBase.
 */
using System;
using System.Reflection;
using IxneDor.Helpers;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace SolnoTix.Charts.Services.Indicators.Adapters
{
    [Serializable]
    public abstract class TriggerSeriesPropertyAdapter<TAttribute> : SeriesPropertyAdapter<TAttribute, ITriggerDataSeries>, ITriggerBase
        where TAttribute : class
    {
        protected TriggerSeriesPropertyAdapter(object obj, PropertyInfo property)
          : base(obj, property)
        {
        }
    }
}
