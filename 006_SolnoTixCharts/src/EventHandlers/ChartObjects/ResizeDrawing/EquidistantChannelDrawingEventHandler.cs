/*
 * Draws an equidistant channel the same way as the vector line handler it extends. After each
 * resize it sets the channel's distance to a fixed size of 0 by -20 through SetDistance, passing
 * the X and Y transformation services.
 */
using System.Drawing;
using System.Windows;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ResizeDrawing
{
    public class EquidistantChannelDrawingEventHandler : VectorChartLineDrawingEventHandler<EquidistantChannel>
    {
        public EquidistantChannelDrawingEventHandler(IEventHandlerService eventHandlerService, IChartPropertyRegistry propertyRegistry) : base(eventHandlerService, propertyRegistry)
        {
        }

        protected override void Resize(ChartPoint point)
        {
            // The base resize runs first, so SetDistance sees the line already moved to this
            // point. The as-cast skips the call when ChartObject is null or not an
            // EquidistantChannel.
            base.Resize(point);
            (ChartObject as EquidistantChannel)?.SetDistance(new SizeF(0, -20), XTransformationService, YTransformationService);
        }
    }
}
