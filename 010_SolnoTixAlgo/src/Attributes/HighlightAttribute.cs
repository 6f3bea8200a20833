/*
 * Property attribute holding one highlight colour, which only the constructor sets.
 */
using System;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class HighlightAttribute : Attribute
    {
        public OutputColor Color
        {
            get;
            private set;
        }

        public HighlightAttribute(OutputColor color)
        {
            Color = color;
        }
    }
}
