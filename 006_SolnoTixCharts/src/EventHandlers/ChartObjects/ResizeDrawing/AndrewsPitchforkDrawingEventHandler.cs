/*
 * Draws an Andrews pitchfork while the mouse is dragged. Create puts all three points on the press
 * point. Each Resize moves the second point to the cursor and recomputes the third point in screen
 * space from the first two.
 */
using System;
using System.Windows;
using IxneDor.Computation;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ResizeDrawing
{
    public class AndrewsPitchforkDrawingEventHandler : ResizeOnCreateEventHandler<AndrewsPitchfork>
    {
        public AndrewsPitchforkDrawingEventHandler(IEventHandlerService eventHandlerService, IChartPropertyRegistry propertyRegistry) : base(eventHandlerService, propertyRegistry)
        {
        }
        protected override IChartObject Create(Point point, ChartPoint chartPoint)
        {
            ChartObject = new AndrewsPitchfork
            {
                FirstPoint = new ChartPoint(chartPoint),
                SecondPoint = new ChartPoint(chartPoint),
                ThirdPoint = new ChartPoint(chartPoint),
            };
            return ChartObject;
        }

        protected override void Resize(ChartPoint point)
        {
            ChartObject.SecondPoint = new ChartPoint(point);

            // Both chart points are turned into screen points, so the geometry below works in
            // pixels rather than in chart coordinates.
            var firstPoint = ChartObject.FirstPoint.ToPoint(XTransformationService, YTransformationService);
            var secondPoint = ChartObject.SecondPoint.ToPoint(XTransformationService, YTransformationService);

            // When both points land on the same pixel there is no distance to rotate over, so the
            // third point simply joins the cursor.
            if (firstPoint.Equals(secondPoint))
            {
                ChartObject.ThirdPoint = new ChartPoint(point); 
                return;
            }


            // The third point comes from a point at the first-to-second half distance from the
            // midpoint, passed to RotateToAngle with π/2. Example: first (0,0) and second (10,0)
            // give a center of (5,0) and a distance of 5.
            var centerPoint = Geometry.GetCenter(firstPoint, secondPoint);
            var upPoint = Geometry.GetPointOnLine(centerPoint, firstPoint, Geometry.GetDistance(centerPoint, secondPoint));
            var rightPoint = Geometry.RotateToAngle(centerPoint, upPoint, (float)(Math.PI / 2));
            // FromPointF writes the rotated screen point back into the existing ThirdPoint,
            // converting it with the same two services.
            ChartObject.ThirdPoint.FromPointF(rightPoint, XTransformationService, YTransformationService);
        }
    }
}
