/*
 * Groups the read-only style templates for drawable chart objects in one place, exposing one
 * template or nested template set per object family and a shared selection color.
 */
namespace SolnoTix.Charts.Templates
{
    using SolnoTix.Charts.Templates.ChartObjects;
    using SolnoTix.Charts.Templates.Interfaces.ChartObjects;
    using System.Drawing;

    public interface IChartObjectTemplates
    {
        ISymbolTemplate Symbol { get; }

        Color SelectionColor { get; }

        IChartLineTemplates ChartLines { get; }

        ILabeledChartShapeTemplates LabeledChartShapes { get; }

        IGannObjectTemplates GannObjects { get; }

        IFibonacciObjectTemplates FibonacciObjects { get; }

        IChannelObjectTemplates ChannelObjects { get; }

        ICommentTemplate Comment { get; }
    }
}
