/*
 * Shared drawing logic for two-point Fibonacci objects. Subclasses supply only the object through
 * CreateObject. This class places both points at the click and then moves the second point with
 * each mouse move, while the first point stays at the click for the whole drag.
 */
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers
{
    public abstract class FibonacciObjectDrawingEventHandler : ResizeOnCreateEventHandler<FibonacciObjectBase>
    {
        protected FibonacciObjectDrawingEventHandler(IEventHandlerService eventHandlerService,
            IXTransformationService xTransformationService, IYTransformationService yTransformationService,
            IPeriodService periodService, IChartObjectService chartObjectService, IDrawRequestor drawRequestor, IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, xTransformationService, yTransformationService, periodService, chartObjectService, drawRequestor, propertyRegistry)
        {
        }

        /// <summary>
        /// Any points the subclass set in CreateObject are overwritten here, so both points always
        /// start at the click.
        /// </summary>
        protected override FibonacciObjectBase Create(ChartPoint chartPoint)
        {
            FibonacciObjectBase obj = CreateObject();
            obj.FirstPoint = new ChartPoint
                             {
                                 Date = chartPoint.Date,
                                 Value = chartPoint.Value
                             };
            obj.SecondPoint = new ChartPoint
                              {
                                  Date = chartPoint.Date,
                                  Value = chartPoint.Value
                              };
            return obj;
        }

        protected override void Resize(ChartPoint chartPoint)
        {
            // A new ChartPoint replaces the old one on each move, so the first point never shares
            // an instance with the second.
            ChartObject.SecondPoint = new ChartPoint
                                      {
                                          Date = chartPoint.Date,
                                          Value = chartPoint.Value 
                                      };
        }

        /// <summary>
        /// Must return a new, non-null object, because Create assigns its points right away.
        /// </summary>
        protected abstract FibonacciObjectBase CreateObject();
    }
}
