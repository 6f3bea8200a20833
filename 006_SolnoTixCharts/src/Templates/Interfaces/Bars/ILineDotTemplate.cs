using System.Drawing;

namespace SolnoTix.Charts.Templates.Interfaces.Bars
{
    /// <summary>
    /// Represents a <see cref="ILineDotTemplate">template</see> for the <see cref="Enums.FrameChartType.LineDot"/> chart type.
    /// </summary>
    public interface ILineDotTemplate : IBarTemplate
    {
        /// <summary>
        /// Gets the dot color.
        /// </summary>
        Color DotColor
        {
            get;
        }
    }
}
