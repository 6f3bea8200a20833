/*
 * Repeatable class attribute that declares a line at a fixed value. Its style, colour and
 * thickness default to solid, red and 1.
 */
using System;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class LevelLineAttribute : Attribute
    {
        private LineStyle _style;

        public LineStyle Style
        {
            get
            {
                return _style;
            }
            set
            {
                // Histogram is the one refused style, whether it is set in code or by a named
                // argument; it throws NotSupportedException.
                if (value == LineStyle.Histogram)
                {
                    throw new NotSupportedException();
                }

                _style = value;
            }
        }

        public OutputColor Color { get; set; }
        public decimal Value { get; private set; }

        public int Thickness
        {
            get; set;
        }

        public LevelLineAttribute(double value)
        {
            // Attribute arguments can't be decimal, so the value arrives as a double. The cast
            // throws OverflowException for NaN, infinity or out-of-range values.
            Value = (decimal)value;
            Thickness = 1;
            Color = OutputColor.Red;
            Style = LineStyle.Solid;
        }
    }
}
