using System.Drawing;
using Xunit;
using Line = SolnoTix.Charts.Drawing.Line;
using Rectangle = SolnoTix.Charts.Drawing.Rectangle;

namespace SolnoTix.Tests.Charts
{
    /// <summary>
    /// Hit test of the chart's drawing primitives (006_SolnoTixCharts), which picks the bar or
    /// object under the mouse.
    /// </summary>
    public class ChartDrawingTests
    {
        [Theory]
        [InlineData(7.5, 20, true)]   // 2.5 px left of the left edge
        [InlineData(32.5, 20, true)]  // 2.5 px right of the right edge
        [InlineData(20, 7.5, true)]   // above the top edge
        [InlineData(20, 32.5, true)]  // below the bottom edge
        [InlineData(34, 20, false)]   // 4 px right: past the margin
        [InlineData(20, 34, false)]   // 4 px below: past the margin
        public void RectangleIsHitWithinThreePixelsOfEveryEdge(double x, double y, bool hit)
        {
            var rectangle = new Rectangle(new PointF(10, 10), new SizeF(20, 20));

            Assert.Equal(hit, rectangle.InBound(new System.Windows.Point(x, y)));
        }

        [Theory]
        [InlineData(11, 20, true)]   // 1 px right of a vertical line
        [InlineData(9, 20, true)]    // 1 px left of it
        [InlineData(20, 11, true)]   // 1 px below a horizontal line
        [InlineData(13, 20, false)]  // 3 px off: past the margin
        public void StraightLineIsHitWithinTwoPixels(double x, double y, bool hit)
        {
            var vertical = new Line(10, 10, 10, 30);
            var horizontal = new Line(10, 10, 30, 10);

            Assert.Equal(hit, vertical.InBound(new System.Windows.Point(x, y)) || horizontal.InBound(new System.Windows.Point(x, y)));
        }
    }
}
