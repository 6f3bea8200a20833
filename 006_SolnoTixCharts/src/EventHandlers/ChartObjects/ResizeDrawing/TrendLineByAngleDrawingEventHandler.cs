/*
 * Drag-drawn trend line by angle: creation anchors both ends at the given chart point with the
 * horizontal reference line shown, and mouse moves drag the end point. Releasing the button hides
 * the reference line before the resize base finalises the object.
 */
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;
using System.Windows;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ResizeDrawing
{
    public class TrendLineByAngleDrawingEventHandler : ResizeOnCreateEventHandler<TrendLineByAngle>
    {
        #region Constructors

        /// <summary>
        /// Initializes an instance of the <see cref="TrendLineByAngleDrawingEventHandler" /> class.
        /// </summary>
        /// <param name="eventHandlerService">The event handler service.</param>
        /// <param name="propertyRegistry">The property registry.</param>
        public TrendLineByAngleDrawingEventHandler(
          IEventHandlerService eventHandlerService,
          IChartPropertyRegistry propertyRegistry)
          : base(eventHandlerService, propertyRegistry)
        {
        }

        #endregion

        protected override IChartObject Create(Point point, ChartPoint chartPoint)
        {
            // Start and end are separate ChartPoint instances, so moving the end leaves the start
            // anchored.
            TrendLineByAngle trendLineByAngle = new TrendLineByAngle()
            {
                StartPoint = new ChartPoint(chartPoint),
                EndPoint = new ChartPoint(chartPoint),
                IsHorizontalLineVisible = true
            };
            // Assigning ChartObject is what makes the base route later mouse moves to Resize.
            base.ChartObject = trendLineByAngle;
            return trendLineByAngle;
        }

        protected override void Resize(ChartPoint point)
        {
            TrendLineByAngle trendLineByAngle = base.ChartObject;
            if (trendLineByAngle != null)
            {
                trendLineByAngle.EndPoint = new ChartPoint(point);
            }
        }

        protected override void OnResizeCompleted()
        {
            // Runs at the start of every left button up, before the base clears ChartObject. The
            // null check covers a release with no line in progress.
            TrendLineByAngle trendLineByAngle = base.ChartObject;
            if (trendLineByAngle != null)
            {
                trendLineByAngle.IsHorizontalLineVisible = false;
            }
        }
    }
}
