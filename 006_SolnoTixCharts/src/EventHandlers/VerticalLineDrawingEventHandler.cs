/*
 * Turns a chart point into a vertical line at the date under the point's horizontal position,
 * tagged with the given frame id. The Y coordinate is ignored.
 */
using System;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Objects;
using JetBrains.Annotations;
using SolnoTix.Charts.ChartObjects;

namespace SolnoTix.Charts.EventHandlers
{
    public class VerticalLineDrawingEventHandler : ClickDrawingEventHandlerBase
    {
        public VerticalLineDrawingEventHandler(IEventHandlerService eventHandlerService, IChartPropertyRegistry propertyRegistry, [NotNull] IChartObjectService chartObjectService, [NotNull] IXTransformationService xTransformationService, [NotNull] IYTransformationService yTransformationService)
            : base(eventHandlerService, propertyRegistry, chartObjectService, xTransformationService, yTransformationService)
        {
        }

        protected override IChartObject CreateObject(Guid frameId, System.Windows.Point point)
        {
            // The cast drops the fraction of X before GetDateByScreenX, so 87.9 is looked up as
            // screen column 87, and -0.4 truncates toward zero to column 0.
            return new VerticalLine(XTransformationService.GetDateByScreenX((int)point.X)) { FrameId = frameId };
        }
    }
}
