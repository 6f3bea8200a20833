/*
 * Draws a channel that spans only a date range: the click sets both start and end dates, and
 * dragging moves the end date. The channel comes from a caller-supplied factory, so one handler
 * serves any ChannelObjectBase subtype. The border shows only while the drag is in progress.
 */
using System;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;
using JetBrains.Annotations;

namespace SolnoTix.Charts.EventHandlers
{
    public class ChannelObjectBaseDrawingEventHandler<T> : ResizeOnCreateEventHandler<ChannelObjectBase> where T : ChannelObjectBase
    {
        /// <summary>
        /// Factory called once per click, so each drag gets a new channel instance.
        /// </summary>
        private readonly Func<T> _getObject;

        public ChannelObjectBaseDrawingEventHandler(IEventHandlerService eventHandlerService, IXTransformationService xTransformationService,
            IYTransformationService yTransformationService, IPeriodService periodService, IChartObjectService chartObjectService, 
            IDrawRequestor drawRequestor, IChartPropertyRegistry propertyRegistry, 
            [NotNull] Func<T> getObject)
            : base(eventHandlerService, xTransformationService, yTransformationService, periodService, chartObjectService, drawRequestor, propertyRegistry)
        {
            if (getObject == null)
            {
                throw new ArgumentNullException("getObject");
            }

            _getObject = getObject;
        }

        /// <summary>
        /// Only dates are set here. The click's value is ignored, because this channel is bounded
        /// by time alone.
        /// </summary>
        protected override ChannelObjectBase Create(ChartPoint point)
        {
            T channel = _getObject();
            channel.StartDate = point.Date;
            channel.EndDate = point.Date;
            channel.IsBorderVisible = true;

            return channel;
        }

        protected override void Resize(ChartPoint chartPoint)
        {
            ChartObject.EndDate = chartPoint.Date;
        }

        /// <summary>
        /// The base class runs this hook on mouse up before it checks for an object in progress, so
        /// the null check covers a release with no drag behind it.
        /// </summary>
        protected override void OnResizeCompleted()
        {
            if (ChartObject != null)
            {
                ChartObject.IsBorderVisible = false;
            }
        }

    }
}
