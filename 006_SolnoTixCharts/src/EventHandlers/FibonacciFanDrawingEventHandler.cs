/*
 * Draws a Fibonacci fan with the shared two-point drag by supplying a new FibonacciFan for each
 * click.
 */
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers
{
    public class FibonacciFanDrawingEventHandler : FibonacciObjectDrawingEventHandler
    {
        public FibonacciFanDrawingEventHandler(IEventHandlerService eventHandlerService,
            IXTransformationService xTransformationService, IYTransformationService yTransformationService,
            IPeriodService periodService, IChartObjectService chartObjectService, IDrawRequestor drawRequestor, IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, xTransformationService, yTransformationService, periodService, chartObjectService, drawRequestor, propertyRegistry)
        {
        }

        /// <summary>
        /// A new instance per click. The base handler sets both points afterwards.
        /// </summary>
        protected override FibonacciObjectBase CreateObject()
        {
            return new FibonacciFan();
        }
    }

}
