/*
 * Template for one level line, adding a value and a visibility flag to the line style. The
 * interface exposes both as read-only.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class ExtendedLevelLineTemplate : ChartLineTemplate, IExtendedLevelLineTemplate
    {
        public bool Visibility { get; set; }

        public double Value { get; set; }

        bool IExtendedLevelLineTemplate.Visibility => Visibility;

        double IExtendedLevelLineTemplate.Value => Value;

        /// <summary>
        /// Defaults: solid DodgerBlue line, width 1, value 0, visible. Fibonacci level lists set
        /// Value and Visibility again per level.
        /// </summary>
        public ExtendedLevelLineTemplate()
        {
            Style = DashStyle.Solid;
            Width = 1;
            Color = Color.DodgerBlue;
            Value = 0;
            Visibility = true;
        }
    }
}
