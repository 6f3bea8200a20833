/*
 * Creates a fixed-size ellipse from a single click by turning the screen position into four chart
 * points around it. The click-drawing base completes the object on the left button down.
 */
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;
using System.Windows;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ClickDrawing
{
    /// <summary>
    /// The chart object event handler for drawing <see cref="Ellipse" /> object.
    /// </summary>
    public class EllipseDrawingEventHandler : ClickDrawingEventHandlerBase
    {
        /// <summary>
        /// Specifies ellipse horizontal diameter.
        /// </summary>
        internal const int BaseSize = 50;

        #region Constructors

        public EllipseDrawingEventHandler(IEventHandlerService eventHandlerService,
            IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, propertyRegistry)
        {
        }

        #endregion

        /// <summary>
        /// Creates the <see cref="Ellipse" /> chart object.
        /// </summary>
        /// <param name="point">The point.</param>
        protected override IChartObject Create(Point point, ChartPoint chartPoint)
        {
            // Top point, 25 pixels above the click. Pixel coordinates are truncated to int before
            // being converted to a date and a value.
            var ellipsePoint1 = new ChartPoint(
                  XTransformationService.GetDateByScreenX((int)point.X),
                  YTransformationService.GetValueByY((int)point.Y - 25));

            // Right point, BaseSize pixels to the right, at the click's height.
            var ellipsePoint2 = new ChartPoint(
                  XTransformationService.GetDateByScreenX((int)point.X + BaseSize),
                  YTransformationService.GetValueByY((int)point.Y));

            var ellipsePoint3 = new ChartPoint(
                  XTransformationService.GetDateByScreenX((int)point.X),
                  YTransformationService.GetValueByY((int)point.Y + 25));

            // The left point mirrors the right one, so the ellipse is 2 x BaseSize = 100 pixels
            // wide and 50 tall, centred on the click. A click at (200,100) gives points at
            // (200,75), (250,100), (200,125) and (150,100).
            var ellipsePoint4 = new ChartPoint(
                  XTransformationService.GetDateByScreenX((int)point.X - BaseSize),
                  YTransformationService.GetValueByY((int)point.Y));

            return new Ellipse(ellipsePoint1, ellipsePoint2, ellipsePoint3, ellipsePoint4);
        }
    }
}
