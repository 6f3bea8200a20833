/*
 * Exposes the trend attribute's display settings for a trading-system property: vertical lines,
 * symbol, symbol color, background color and fill pattern. The property's trigger series is read
 * from the instance when one is given.
 */
using System.Reflection;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Core.Adapters
{
    public class TrendAdapter : TriggerSeriesPropertyAdapter<TrendAttribute>, ITrend
    {
        public bool ShowVerticalLines { get { return Attribute.ShowVerticalLines; } }

        public Symbol Symbol { get { return Attribute.Symbol; } }

        public OutputColor SymbolColor { get { return Attribute.SymbolColor; } }

        public OutputColor BackgroundColor { get { return Attribute.BackgroundColor; } }

        public FillPattern Pattern { get { return Attribute.Pattern; } }

        /// <summary>
        /// The same fill as Pattern, under the spelling the remoting copies read.
        /// </summary>
        public FillPattern Patern { get { return Pattern; } }

        public TrendAdapter(object obj, PropertyInfo property)
            : base(obj, property)
        {
        }

        /// <summary>
        /// Type-only form: passes no instance, so Series is null.
        /// </summary>
        public TrendAdapter(PropertyInfo property)
            : base(null, property)
        {
        }
    }
}
