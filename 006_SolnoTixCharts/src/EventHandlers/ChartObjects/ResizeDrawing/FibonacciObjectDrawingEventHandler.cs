/*
 * Shared drawing logic for Fibonacci objects. Subclasses only supply a new object through
 * CreateObject. Create puts both points on the press point, and each Resize moves the second point
 * to the cursor while the first stays where the press was.
 */
using System.Windows;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ResizeDrawing
{
    public abstract class FibonacciObjectDrawingEventHandler : ResizeOnCreateEventHandler<FibonacciObjectBase>
    {
        protected FibonacciObjectDrawingEventHandler(IEventHandlerService eventHandlerService, IChartPropertyRegistry propertyRegistry) : base(eventHandlerService, propertyRegistry)
        {
        }
        protected abstract FibonacciObjectBase CreateObject();
        protected override IChartObject Create(Point point, ChartPoint chartPoint)
        {
            ChartObject = CreateObject();
            // Both points start at the press point, giving a zero-size object until the first
            // resize.
            ChartObject.FirstPoint = new ChartPoint(chartPoint);
            ChartObject.SecondPoint = new ChartPoint(chartPoint);
            return ChartObject;
        }

        protected override void Resize(ChartPoint point)
        {
            ChartObject.SecondPoint = new ChartPoint(point);
        }
    }
}
