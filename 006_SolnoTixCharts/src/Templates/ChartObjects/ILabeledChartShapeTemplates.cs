/*
 * Holds the triangle, parallelogram and ellipse templates, all typed as
 * ILabeledChartShapeTemplate, so they expose identical settings.
 */
namespace SolnoTix.Charts.Templates.ChartObjects
{
    public interface ILabeledChartShapeTemplates
    {
        ILabeledChartShapeTemplate TriangleTemplate
        {
            get;
        }

        ILabeledChartShapeTemplate ParallelogramTemplate
        {
            get;
        }

        ILabeledChartShapeTemplate EllipseTemplate
        {
            get;
        }
    }
}
