/*
 * Fibonacci arc handler whose factory scales each new arc with the chart's current transformations
 * and the market's price precision.
 */
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ResizeDrawing
{
    public class FibonacciArcDrawingEventHandler : FibonacciObjectDrawingEventHandler
    {
        private readonly IModelTracker _modelTracker;

        public FibonacciArcDrawingEventHandler(
          IModelTracker modelTracker,
          IEventHandlerService eventHandlerService,
          IChartPropertyRegistry propertyRegistry) : base(eventHandlerService, propertyRegistry)
        {
            // Rejects a missing tracker up front, because CreateObject reads the model through it.
            if (modelTracker == null)
            {
                throw new System.ArgumentNullException("modelTracker");
            }
            this._modelTracker = modelTracker;
        }

        protected override FibonacciObjectBase CreateObject()
        {
            FibonacciArc fibonacciArc = new FibonacciArc();
            // Scale 1 is applied through the current X and Y transformation services. The decimal
            // places are read from the model's market each time an arc is created.
            fibonacciArc.SetAbsoluteScale(System.Decimal.One, this.XTransformationService, this.YTransformationService, this._modelTracker.Model.Market.PriceDecimalPlaces);
            return fibonacciArc;
        }
    }
}
