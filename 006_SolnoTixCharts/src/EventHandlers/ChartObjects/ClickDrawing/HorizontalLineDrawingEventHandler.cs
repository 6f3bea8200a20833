/*
 * Single-click handler that places a horizontal line at the clicked price.
 */
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;
using System.Windows;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ClickDrawing
{
    public class HorizontalLineDrawingEventHandler : ClickDrawingEventHandlerBase
    {
        #region Constructors

        public HorizontalLineDrawingEventHandler(IEventHandlerService eventHandlerService,
            IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, propertyRegistry)
        {
        }

        #endregion

		protected override IChartObject Create(Point point, ChartPoint chartPoint)
		{
			// Only the value of the clicked chart point is used and its time plays no part, so the
			// line is defined by price alone.
			return new HorizontalLine(chartPoint.Value);
		}

    }
}
