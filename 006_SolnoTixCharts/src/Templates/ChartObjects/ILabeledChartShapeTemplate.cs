/*
 * Shape styling plus a label font and label visibility, shared by triangle, parallelogram and
 * ellipse templates.
 */
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.ChartObjects
{
    public interface ILabeledChartShapeTemplate : IChartShapeTemplate
    {
        IFontTemplate LabelFont
        {
            get;
        }

        bool LabelVisiblity
        {
            get;
        }
    }
}
