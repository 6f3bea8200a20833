/*
 * Default settings for the Andrew's pitchfork object: a solid two-pixel major line and sixteen
 * minor level lines, all in one colour, with labels shown.
 */
using System.Drawing;
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class AndrewsPitchforkTemplate : MultiLineObjectTemplate, IFibonacciTimeExtensionTemplate 
    {
        public bool IsLabelsVisible { get; set; }
        public AndrewsPitchforkTemplate() 
        {
            // One colour value is applied to the major line and afterwards to each minor line, so
            // changing it here recolours the whole pitchfork.
            var color = Color.FromArgb(128, 0, 128);
            LabelFont = new FontTemplate();
            MajorLine = new ChartLineTemplate { Color = color, Width = 2, Style = System.Drawing.Drawing2D.DashStyle.Solid };

            // The factory leaves line colours at their defaults; the ForEach that follows
            // overwrites the colour on each array element in place.
            MinorLines = CreateMinorLineTemplates();
            System.Array.ForEach(MinorLines, line => line.Color = color);

            IsLabelsVisible = true;
        }

        /// <summary>
        /// Creates minor line templates for Andrew's pitchfork
        /// </summary>
        public static ExtendedLevelLineTemplate[] CreateMinorLineTemplates()
        {
            // Builds a new array on every call, so each caller gets its own sixteen line objects;
            // levels run from 0 to 15 and only 0 and 1 start visible.
            return new[] 
            { 
                new ExtendedLevelLineTemplate {Value = 0.0, Visibility = true}, 
                new ExtendedLevelLineTemplate {Value = 1.0, Visibility = true},
                new ExtendedLevelLineTemplate {Value = 2.0, Visibility = false}, 
                new ExtendedLevelLineTemplate {Value = 3.0, Visibility = false}, 
                new ExtendedLevelLineTemplate {Value = 4.0, Visibility = false},
                new ExtendedLevelLineTemplate {Value = 5.0, Visibility = false},
                new ExtendedLevelLineTemplate {Value = 6.0, Visibility = false}, 
                new ExtendedLevelLineTemplate {Value = 7.0, Visibility = false}, 
                new ExtendedLevelLineTemplate {Value = 8.0, Visibility = false},
                new ExtendedLevelLineTemplate {Value = 9.0, Visibility = false},
                new ExtendedLevelLineTemplate {Value = 10.0, Visibility = false}, 
                new ExtendedLevelLineTemplate {Value = 11.0, Visibility = false}, 
                new ExtendedLevelLineTemplate {Value = 12.0, Visibility = false},
                new ExtendedLevelLineTemplate {Value = 13.0, Visibility = false},
                new ExtendedLevelLineTemplate {Value = 14.0, Visibility = false}, 
                new ExtendedLevelLineTemplate {Value = 15.0, Visibility = false}  
            };
        }
    }
}
