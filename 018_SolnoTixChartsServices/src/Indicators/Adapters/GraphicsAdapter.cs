/*
 * Exposes the symbol, colour, location and size of a GraphicsAttribute on a trigger-series
 * property, reading them from the attribute on every access.
 */
using System.Reflection;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace SolnoTix.Charts.Services.Indicators.Adapters
{
    public class GraphicsAdapter : TriggerSeriesPropertyAdapter<GraphicsAttribute>, IGraphics
    {
        public Symbol Symbol { get { return Attribute.Symbol; } }

        public OutputColor Color { get { return Attribute.Color; } }

        public SymbolLocation Location { get { return Attribute.Location; } }

        public SymbolSize SymbolSize { get { return Attribute.SymbolSize; } }

        public GraphicsAdapter(object obj, PropertyInfo property)
          : base(obj, property)
        {
        }

        /// <summary>
        /// With no object, Series stays null and only the attribute values are available.
        /// </summary>
        public GraphicsAdapter(PropertyInfo property)
            : base(null, property)
        {
        }

    }
}
