using System.Drawing;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces.ChartObjects;

namespace SolnoTix.Charts.Templates.Interfaces
{
    /// <summary>
    /// Represents a group of the templates for <see cref="IChartObject">chart objects</see>.
    /// </summary>
    public interface IChartObjectTemplates
    {
        /// <summary>
        /// Gets the symbol template.
        /// </summary>
        ISymbolTemplate Symbol
        {
            get;
        }

        /// <summary>
        /// Gets selection color.
        /// </summary>
        Color SelectionColor
        {
            get;
        }

        /// <summary>
        /// Gets a group of the templates for chart lines.
        /// </summary>
        IChartLineTemplates ChartLines
        {
            get;
        }

        /// <summary>
        /// Gets a group of the templates for labeled shapes.
        /// </summary>
        ILabeledChartShapeTemplates LabeledChartShapes
        {
            get;
        }

        /// <summary>
        /// Gets a group of the templates for gann objects.
        /// </summary>
        IGannObjectTemplates GannObjects
        {
            get;
        }

        /// <summary>
        /// Gets a group of the templates for fibonacchi objects.
        /// </summary>
        IFibonacciObjectTemplates FibonacciObjects
        {
            get;
        }

        /// <summary>
        /// Gets a group of the templates for channel objects.
        /// </summary>
        IChannelObjectTemplates ChannelObjects
        {
            get;
        }

        /// <summary>
        /// Gets the comment template.
        /// </summary>
        ICommentTemplate Comment
        {
            get;
        }
    }
}
