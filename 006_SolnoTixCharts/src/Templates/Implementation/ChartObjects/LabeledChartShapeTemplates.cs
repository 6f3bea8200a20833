/*
 * Holds default templates for the triangle, parallelogram and ellipse shapes. Each gets its own
 * fill and border colour on top of the LabeledChartShapeTemplate defaults.
 */
using System.Drawing;
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class LabeledChartShapeTemplates : ILabeledChartShapeTemplates
    {
        public LabeledChartShapeTemplate TriangleTemplate { get; set; }

        public LabeledChartShapeTemplate ParallelogramTemplate { get; set; }

        public LabeledChartShapeTemplate EllipseTemplate { get; set; }

        ILabeledChartShapeTemplate ILabeledChartShapeTemplates.TriangleTemplate => TriangleTemplate;

        ILabeledChartShapeTemplate ILabeledChartShapeTemplates.ParallelogramTemplate => ParallelogramTemplate;

        ILabeledChartShapeTemplate ILabeledChartShapeTemplates.EllipseTemplate => EllipseTemplate;

        public LabeledChartShapeTemplates()
        {
            // The object initializer runs after the constructors, so these colours replace the
            // unset base colours. Border width 1, solid style and the label font stay as the base
            // sets them.
            TriangleTemplate = new LabeledChartShapeTemplate
            {
                BrushColor = Color.LightCoral,
                BorderColor = Color.Red,
            };

            ParallelogramTemplate = new LabeledChartShapeTemplate
            {
                BrushColor = Color.Yellow,
                BorderColor = Color.YellowGreen,
            };

            EllipseTemplate = new LabeledChartShapeTemplate
            {
                BrushColor = Color.DeepSkyBlue,
                BorderColor = Color.Blue,
            };
        }
    }
}
