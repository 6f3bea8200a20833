using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;
using System.Windows;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ClickDrawing
{
    /// <summary>
    /// The chart object event handler for drawing <see cref="VerticalLine" /> object.
    /// </summary>
    public class VerticalLineDrawingEventHandler : ClickDrawingEventHandlerBase
    {
        #region Constructors

        public VerticalLineDrawingEventHandler(IEventHandlerService eventHandlerService,
              IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, propertyRegistry)
        {
        }

        #endregion

        /// <summary>
        /// Creates the <see cref="VerticalLine" /> chart object.
        /// </summary>
        /// <param name="point">The point.</param>
        protected override IChartObject Create(Point point, ChartPoint chartPoint)
        {
            // Only the time under the cursor is kept; a vertical line has no price.
            return new VerticalLine(XTransformationService.GetDateByScreenX((int)point.X));
        }
    }
}
