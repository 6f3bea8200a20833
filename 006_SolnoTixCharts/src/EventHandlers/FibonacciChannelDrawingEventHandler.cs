/*
 * Draws a Fibonacci channel with the shared two-point drag, starting each new channel with a
 * SealedWidth of 0.5.
 */
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers
{
    public class FibonacciChannelDrawingEventHandler : FibonacciObjectDrawingEventHandler
    {
        public FibonacciChannelDrawingEventHandler(IEventHandlerService eventHandlerService,
            IXTransformationService xTransformationService, IYTransformationService yTransformationService,
            IPeriodService periodService, IChartObjectService chartObjectService, IDrawRequestor drawRequestor, IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, xTransformationService, yTransformationService, periodService, chartObjectService, drawRequestor, propertyRegistry)
        {
        }

        /// <summary>
        /// Returns a fresh channel for each click. The base handler then places both of its points
        /// at the click.
        /// </summary>
        protected override FibonacciObjectBase CreateObject()
        {
            return new FibonacciChannel { SealedWidth = 0.5f };
        }

    }

}
