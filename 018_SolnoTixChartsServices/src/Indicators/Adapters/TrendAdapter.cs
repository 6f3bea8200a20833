/*
 * Exposes the drawing settings of a TrendAttribute-marked property as read-only values, each read
 * directly from the attribute the base adapter holds.
 */
using System;
using System.Reflection;
using SolnoTix.Algo.Attributes;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace SolnoTix.Charts.Services.Indicators.Adapters
{
    public class TrendAdapter : TriggerSeriesPropertyAdapter<TrendAttribute>, ITrend
    {
        public bool ShowVerticalLines { get { return Attribute.ShowVerticalLines; } }

        public SolnoTix.Algo.Enums.Symbol Symbol { get { return Attribute.Symbol; } } 

        public SolnoTix.Algo.Enums.OutputColor SymbolColor { get { return Attribute.SymbolColor; } }

        public SolnoTix.Algo.Enums.OutputColor BackgroundColor { get { return Attribute.BackgroundColor; } }

        /// <summary>
        /// Patern returns the attribute's Pattern value.
        /// </summary>
        public SolnoTix.Algo.Enums.FillPatern Patern { get { return Attribute.Pattern; } }

        public TrendAdapter(object obj, PropertyInfo property)
            : base(obj, property)
        {
        }

        /// <summary>
        /// Passes a null object, so only the property's attribute metadata is described, with no
        /// instance to read values from.
        /// </summary>
        public TrendAdapter(PropertyInfo property)
            : base(null, property)
        {
        }
    }
}
