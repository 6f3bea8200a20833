/*
 * Places a text symbol, taken from the Symbol property, at the date and value under a chart point
 * in the given frame. Both axes are used: X becomes a date and Y becomes a value, through the
 * services passed to the base class.
 */
using System;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Objects;
using JetBrains.Annotations;
using SolnoTix.Charts.ChartObjects;

namespace SolnoTix.Charts.EventHandlers
{
    public class SymbolDrawingEventHandler : ClickDrawingEventHandlerBase
    {
        /// <summary>
        /// This is read each time an object is created, so a change affects only symbols placed
        /// later. It goes to the constructor unchecked, null included.
        /// </summary>
        public string Symbol { get; set; }

        public SymbolDrawingEventHandler(IEventHandlerService eventHandlerService, IChartPropertyRegistry propertyRegistry, [NotNull] IChartObjectService chartObjectService, [NotNull] IXTransformationService xTransformationService, [NotNull] IYTransformationService yTransformationService)
            : base(eventHandlerService, propertyRegistry, chartObjectService, xTransformationService, yTransformationService)
        {
        }

        protected override IChartObject CreateObject(Guid frameId, System.Windows.Point point)
        {
            // The type is fully qualified because inside this class the bare name Symbol means the
            // property. The int cast truncates X toward zero, so 120.7 and 120.2 both map to pixel
            // 120.
            return new SolnoTix.Charts.ChartObjects.Implementations.Symbol(Symbol) { Date = XTransformationService.GetDateByScreenX((int)point.X), Value = YTransformationService.GetValueByY(Convert.ToDecimal(point.Y)), FrameId = frameId };
        }
    }
}
