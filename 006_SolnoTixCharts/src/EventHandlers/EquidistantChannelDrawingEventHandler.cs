/*
 * Draws an equidistant channel by dragging its base line like any vector line. On every move it
 * also resets the channel's parallel offset to a fixed screen size, so the channel keeps a visible
 * width while it is drawn.
 */
using System.Drawing;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers
{
    public class EquidistantChannelDrawingEventHandler : VectorChartLineDrawingEventHandler<EquidistantChannel>
    {
        public EquidistantChannelDrawingEventHandler(IEventHandlerService eventHandlerService,
            IXTransformationService xTransformationService, IYTransformationService yTransformationService,
            IPeriodService periodService, IChartObjectService chartObjectService, IDrawRequestor drawRequestor, IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, xTransformationService, yTransformationService, periodService, chartObjectService, drawRequestor, propertyRegistry)
        {
        }

        protected override void Resize(ChartObjects.Implementations.Helpers.ChartPoint chartPoint)
        {
            // The base call moves the end point first, so the offset below is applied to the
            // updated line.
            base.Resize(chartPoint);

            var channel = ChartObject as EquidistantChannel;

            if (channel == null)
            {
                return;
            }

            // Resets the offset to 0 horizontally and -20 vertically on every move, in screen
            // units, and converts it through the transformation services.
            channel.SetDistance(new SizeF(0, -20), XTransformationService, YTransformationService);
        }
    }

}
