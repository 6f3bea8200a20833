/*
 * Exposes the color of a highlight attribute on an algorithm property, with the property's trigger
 * series read from the instance when one is given and left null otherwise.
 */
using System;
using System.Reflection;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Core.Adapters
{
    public class HighlightAdapter : TriggerSeriesPropertyAdapter<HighlightAttribute>, IHighlight
    {
        public OutputColor Color { get { return Attribute.Color; } }

        public HighlightAdapter(object obj, PropertyInfo property)
            : base(obj, property)
        {
        }

        public HighlightAdapter(PropertyInfo property)
            : base(null, property)
        {

        }
    }
}
