/*
 * Base for all Fibonacci drawing templates. It fills in the label font, major line and level lines
 * that MultiLineObjectTemplate leaves unset.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using SolnoTix.Charts.Templates.Interfaces.ChartObjects;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public abstract class FibonacciObjectTemplate : MultiLineObjectTemplate
    {
        /// <summary>
        /// The major line is solid DodgerBlue, width 2; the label font takes FontTemplate's own
        /// defaults.
        /// </summary>
        protected FibonacciObjectTemplate()
        {
            LabelFont = new FontTemplate();
            MajorLine = new ChartLineTemplate
            {
                Color = Color.DodgerBlue,
                Width = 2,
                Style = DashStyle.Solid,
            };
            MinorLines = CreateMinorLineTemplates();
        }

        /// <summary>
        /// Builds sixteen level lines, with values from 0 to 223.6 in ascending order. Seven are
        /// visible by default: 0, 23.6, 38.2, 50, 61.8, 76.4 and 100. The other nine start hidden.
        /// Each call returns a new array of new objects, so no two templates share level instances.
        /// </summary>
        public static ExtendedLevelLineTemplate[] CreateMinorLineTemplates()
        {
            return new[]
            {
                new ExtendedLevelLineTemplate { Value = 0, Visibility = true },
                new ExtendedLevelLineTemplate { Value = 23.6, Visibility = true },
                new ExtendedLevelLineTemplate { Value = 38.2, Visibility = true },
                new ExtendedLevelLineTemplate { Value = 50, Visibility = true },
                new ExtendedLevelLineTemplate { Value = 61.8, Visibility = true },
                new ExtendedLevelLineTemplate { Value = 76.4, Visibility = true },
                new ExtendedLevelLineTemplate { Value = 78.6, Visibility = false },
                new ExtendedLevelLineTemplate { Value = 100, Visibility = true },
                new ExtendedLevelLineTemplate { Value = 123.6, Visibility = false },
                new ExtendedLevelLineTemplate { Value = 138.2, Visibility = false },
                new ExtendedLevelLineTemplate { Value = 150, Visibility = false },
                new ExtendedLevelLineTemplate { Value = 161.8, Visibility = false },
                new ExtendedLevelLineTemplate { Value = 176.4, Visibility = false },
                new ExtendedLevelLineTemplate { Value = 178.6, Visibility = false },
                new ExtendedLevelLineTemplate { Value = 200, Visibility = false },
                new ExtendedLevelLineTemplate { Value = 223.6, Visibility = false },
            };
        }
    }
}
