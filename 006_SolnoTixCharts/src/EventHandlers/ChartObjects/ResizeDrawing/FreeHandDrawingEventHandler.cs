/*
 * Draws a free-hand stroke as a growing list of chart points. Create starts the list with the
 * press point, and each Resize appends the cursor point. The left-button release appends the
 * release point before the base release handling runs.
 */
using System.Windows;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ResizeDrawing
{
    public class FreeHandDrawingEventHandler : ResizeOnCreateEventHandler<FreeHand>
    {
        public FreeHandDrawingEventHandler(IEventHandlerService eventHandlerService, IChartPropertyRegistry propertyRegistry) 
            : base(eventHandlerService, propertyRegistry)
        {
        }

        protected override IChartObject Create(Point point, ChartPoint chartPoint)
        {
            ChartObject = new FreeHand();
            ChartObject.Points.Add(chartPoint);
            return ChartObject;
        }

        protected override void Resize(ChartPoint point)
        {
            // Guards against a Resize arriving when no object has been created and ChartObject is
            // null.
            if (ChartObject != null)
            {
                ChartObject.Points.Add(point);
            }
        }

        public override void OnMouseLeftButtonUp(Point point)
        {
            if (ChartObject != null)
            {
                // Appending the release position ends the stroke exactly where the button was let
                // go, even if no move event reported that point.
                ChartObject.Points.Add(GetChartPoint(point));
            }
            base.OnMouseLeftButtonUp(point);
        }
    }
}
