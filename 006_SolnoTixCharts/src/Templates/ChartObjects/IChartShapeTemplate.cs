/*
 * Brush and border styling for chart shapes, using System.Drawing colors, an integer border width
 * and a GDI+ DashStyle.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SolnoTix.Charts.Templates.ChartObjects
{
    public interface IChartShapeTemplate
    {
        Color BrushColor
        {
            get;
        }

        Color BorderColor
        {
            get;
        }

        int BorderWidth
        {
            get;
        }

        DashStyle BorderStyle
        {
            get;
        }
    }
}
