using System.Windows;
using System.Windows.Media;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.TerminalModule.Views.Converters
{
    /// <summary>
    /// The arrow a price tile shows beside a price: up or down after the last move, green or red while
    /// the market trades normally and grey in any other status. The images are built once and shared,
    /// so callers can compare references to see whether the arrow changed.
    /// </summary>
    public static class MarketStatusImageConverter
    {
        private static readonly ImageSource UpNormal = CreateArrow(true, Brushes.Green);
        private static readonly ImageSource DownNormal = CreateArrow(false, Brushes.Red);
        private static readonly ImageSource UpInactive = CreateArrow(true, Brushes.Gray);
        private static readonly ImageSource DownInactive = CreateArrow(false, Brushes.Gray);

        /// <summary>
        /// Gets the arrow for the market status and the direction of the last move.
        /// </summary>
        /// <param name="status">The market status.</param>
        /// <param name="isMovedUp">Whether the price last moved up.</param>
        /// <returns>The shared image of the arrow.</returns>
        public static ImageSource GetImageSource(MarketStatusSummary status, bool isMovedUp)
        {
            if (status == MarketStatusSummary.Normal)
            {
                return isMovedUp ? UpNormal : DownNormal;
            }

            return isMovedUp ? UpInactive : DownInactive;
        }

        private static ImageSource CreateArrow(bool up, Brush brush)
        {
            var figure = up
                ? new PathFigure(new Point(0, 8), new[] { new LineSegment(new Point(4, 0), false), new LineSegment(new Point(8, 8), false) }, true)
                : new PathFigure(new Point(0, 0), new[] { new LineSegment(new Point(4, 8), false), new LineSegment(new Point(8, 0), false) }, true);
            var image = new DrawingImage(new GeometryDrawing(brush, null, new PathGeometry(new[] { figure })));
            image.Freeze();
            return image;
        }
    }
}
