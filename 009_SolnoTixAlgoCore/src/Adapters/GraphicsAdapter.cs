/*
 * Exposes the symbol, color, location and size of a graphics attribute on an algorithm property.
 * The two-argument constructor also reads the property's trigger series from the given instance,
 * while the one-argument form passes null and leaves Series null.
 */
using System;
using System.Reflection;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Core.Adapters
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

        public GraphicsAdapter(PropertyInfo property)
            : base(null, property)
        {
        }
    }
}
