/*
 * Property attribute that marks a plotted output by name, with style, colour, thickness, group and
 * two display flags. The defaults are a solid red line of thickness 1 in the empty group, with
 * both flags false.
 */
using System;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class OutputAttribute : Attribute
    {
        public LineStyle Style { get; set; }

        public OutputColor Color { get; set; }

        public string Name { get; private set; }

        public int Thickness { get; set; }

        public bool HideInInspect { get; set; }

        public bool NoGapsOnNaNValues { get; set; }

        public string GroupName
        {
            get
            {
                return _groupName;
            }
            set
            {
                // Null is refused, so GroupName is never null; if it is never set it stays the
                // empty string.
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                _groupName = value;
            }
        }

        private string _groupName = string.Empty;

        public OutputAttribute(string name)
        {
            // Name is the one required value, and a null name throws before any default is
            // applied.
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            Thickness = 1;
            Color = OutputColor.Red;
            Style = LineStyle.Solid;
            Name = name;
        }
    }
}
