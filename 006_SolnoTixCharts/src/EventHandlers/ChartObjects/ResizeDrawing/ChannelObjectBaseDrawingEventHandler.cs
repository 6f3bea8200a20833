/*
 * Draws a channel object that spans a date range. The factory delegate supplies the object on each
 * press, and Create sets its start and end dates to the press date and turns its border on. Resize
 * moves only the end date with the cursor, and OnResizeCompleted turns the border off again.
 */
using System;
using System.Windows;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ResizeDrawing
{
    public class ChannelObjectBaseDrawingEventHandler<T> : ResizeOnCreateEventHandler<ChannelObjectBase> where T : ChannelObjectBase 
    {
        private readonly Func<T> _getObject;

        /// <summary>
        /// getObject is required; null throws ArgumentNullException. It is invoked once for every
        /// Create.
        /// </summary>
        public ChannelObjectBaseDrawingEventHandler(IEventHandlerService eventHandlerService, IChartPropertyRegistry propertyRegistry, Func<T> getObject) : base(eventHandlerService, propertyRegistry)
        {
            if (getObject == null)
                throw new ArgumentNullException("getObject");
            _getObject = getObject;
        }

        protected override IChartObject Create(Point point, ChartPoint chartPoint)
        {
            ChartObject = _getObject();
            ChartObject.StartDate = chartPoint.Date;
            ChartObject.EndDate = chartPoint.Date;
            // The border stays on from creation until OnResizeCompleted clears it.
            ChartObject.IsBorderVisible = true;
            return ChartObject;
        }

        protected override void Resize(ChartPoint point)
        {
            // Only the date is taken from the cursor, so dragging changes the channel's extent
            // along the time axis alone.
            ChartObject.EndDate = point.Date;
        }

        protected override void OnResizeCompleted()
        {
            // With no active drag, ChartObject is null here.
            if (ChartObject != null)
            {
                ChartObject.IsBorderVisible = false;
            }
        }
    }
}
