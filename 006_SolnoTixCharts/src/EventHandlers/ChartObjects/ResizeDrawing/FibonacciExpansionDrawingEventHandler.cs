/*
 * Drag-drawn Fibonacci expansion: creation places all three points at the given chart point. Each
 * mouse move then relocates the second point and derives the third from the resulting major line.
 */
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;
using System.Windows;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ResizeDrawing
{
    public class FibonacciExpansionDrawingEventHandler : ResizeOnCreateEventHandler<FibonacciExpansion>
    {
        #region Constructors

        public FibonacciExpansionDrawingEventHandler(IEventHandlerService eventHandlerService,
            IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, propertyRegistry)
        {
        }

        #endregion

        protected override IChartObject Create(Point point, ChartPoint chartPoint)
        {
            var fibonacciExpansion = new FibonacciExpansion
            {
                FirstPoint = new ChartPoint(chartPoint),
                SecondPoint = new ChartPoint(chartPoint),
                ThirdPoint = new ChartPoint(chartPoint)
            };

            // Storing the object in ChartObject makes the resize base call Resize on mouse moves,
            // and on button up remove it if invalid and end creation.
            ChartObject = fibonacciExpansion;
            return fibonacciExpansion;
        }

        protected override void Resize(ChartPoint point)
        {
            // The second point must be updated first, since GetMajorLine is computed from the
            // points as they now stand.
            ChartObject.SecondPoint = new ChartPoint(point);
            var line = ChartObject.GetMajorLine(XTransformationService, YTransformationService);

            // The third point sits half of Dx beyond X2 and half of Dy against Y2. With X2 160, Dx
            // 60, Y2 170 and Dy -30 it lands at (190, 185).
            ChartObject.ThirdPoint.FromPoint(
                line.X2 + line.Dx / 2,
                line.Y2 - line.Dy / 2,
                XTransformationService,
                YTransformationService);
        }
    }
}
