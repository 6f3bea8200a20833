/*
 * Turns a chart point into a horizontal line at the value that matches the point's height, tagged
 * with the given frame id. Only the Y coordinate is used; X is ignored.
 */
using System;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Objects;
using JetBrains.Annotations;
using SolnoTix.Charts.ChartObjects;

namespace SolnoTix.Charts.EventHandlers
{
    public class HorizontalLineDrawingEventHandler : ClickDrawingEventHandlerBase
    {
        public HorizontalLineDrawingEventHandler(IEventHandlerService eventHandlerService, IChartPropertyRegistry propertyRegistry, [NotNull] IChartObjectService chartObjectService, [NotNull] IXTransformationService xTransformationService, [NotNull] IYTransformationService yTransformationService)
            : base(eventHandlerService, propertyRegistry, chartObjectService, xTransformationService, yTransformationService)
        {
        }

        protected override IChartObject CreateObject(Guid frameId, System.Windows.Point point)
        {
            // Point.Y is a double, so it goes through Convert.ToDecimal before GetValueByY. A NaN
            // or out-of-range Y makes that conversion throw OverflowException, so no line is
            // built.
            return new HorizontalLine(YTransformationService.GetValueByY(Convert.ToDecimal(point.Y))) { FrameId = frameId };
        }
    }
}
