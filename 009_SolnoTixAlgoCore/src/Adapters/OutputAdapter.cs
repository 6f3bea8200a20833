/*
 * Exposes the line style, color, name, group and display flags of an OutputAttribute on an
 * algorithm property. When it is built with an instance, Series holds that property's data series
 * object as read at construction; with null it stays null.
 */
using System.Reflection;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Core.Adapters
{
    public class OutputAdapter : SeriesPropertyAdapter<OutputAttribute, SolnoTix.Algo.Interfaces.IDataSeries>, IOutput
    {
        public LineStyle Style { get { return Attribute.Style; } }

        public OutputColor Color { get { return Attribute.Color; } }

        public string Name { get { return Attribute.Name; } }

        public string GroupName { get { return Attribute.GroupName; } }

        public bool HideInInspect { get { return Attribute.HideInInspect; } }

        public bool NoGapsOnNaNValues { get { return Attribute.NoGapsOnNaNValues; } }

        public int Thickness { get { return Attribute.Thickness; } }

        public OutputAdapter(object obj, PropertyInfo property)
            : base(obj, property)
        {
        }
    }
}
