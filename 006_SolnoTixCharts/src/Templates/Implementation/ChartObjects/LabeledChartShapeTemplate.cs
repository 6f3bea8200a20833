/*
 * Shape template with a label: a black 8-point Arial font, visible by default. Fill and border
 * come from ChartShapeTemplate.
 */
using System.Drawing;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class LabeledChartShapeTemplate : ChartShapeTemplate, ILabeledChartShapeTemplate
    {
        public FontTemplate LabelFont { get; set; }

        public bool LabelVisiblity { get; set; }

        IFontTemplate ILabeledChartShapeTemplate.LabelFont => LabelFont;

        public LabeledChartShapeTemplate()
        {
            LabelFont = new FontTemplate
            {
                Color = Color.Black,
                Family = "Arial",
                Size = 8,
            };
            // The property name is spelled LabelVisiblity, and serialized or bound data uses that
            // spelling.
            LabelVisiblity = true;
        }
    }
}
