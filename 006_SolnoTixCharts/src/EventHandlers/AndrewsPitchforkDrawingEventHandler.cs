/*
 * Turns the drag that draws an Andrews pitchfork into its three anchor points. The click sets all
 * three points to one spot. Each mouse move puts the second point under the cursor, then works out
 * the third point in screen space through the Geometry helpers and stores it back in chart
 * coordinates. Screen conversion uses the X and Y transformation services inherited from the base
 * handler.
 */
using System;
using System.Drawing;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers
{
    public class AndrewsPitchforkDrawingEventHandler : ResizeOnCreateEventHandler<AndrewsPitchfork>
    {
        public AndrewsPitchforkDrawingEventHandler(IEventHandlerService eventHandlerService,
            IXTransformationService xTransformationService, IYTransformationService yTransformationService,
            IPeriodService periodService, IChartObjectService chartObjectService, IDrawRequestor drawRequestor, IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, xTransformationService, yTransformationService, periodService, chartObjectService, drawRequestor, propertyRegistry)
        {
        }

        /// <summary>
        /// Each anchor gets its own ChartPoint built from the click's date and value, so assigning
        /// one point later leaves the others untouched.
        /// </summary>
        protected override AndrewsPitchfork Create(ChartPoint point)
        {
            return new AndrewsPitchfork
                   {
                       FirstPoint = new ChartPoint
                                    {
                                        Date = point.Date,
                                        Value = point.Value
                                    },
                       SecondPoint = new ChartPoint
                                     {
                                         Date = point.Date,
                                         Value = point.Value
                                     },
                       ThirdPoint = new ChartPoint
                                    {
                                        Date = point.Date,
                                        Value = point.Value
                                    }
                   };
        }

        protected override void Resize(ChartPoint chartPoint)
        {
            ChartObject.SecondPoint = new ChartPoint
                                      {
                                          Date = chartPoint.Date,
                                          Value = chartPoint.Value
                                      };

            PointF first = ChartObject.FirstPoint.ToPoint(XTransformationService, YTransformationService);
            PointF second = ChartObject.SecondPoint.ToPoint(XTransformationService, YTransformationService);

            // With both points on the same pixel there is no direction to work from, so the third
            // point simply follows the cursor.
            if (first.Equals(second))
            {
                ChartObject.ThirdPoint = new ChartPoint {Date = chartPoint.Date, Value = chartPoint.Value};
                return;
            }

            var center = Geometry.GetCenter(first, second);

            // Goes from the midpoint through the first point and on past it by half the
            // first–second length, ending a full segment length from the center. Example: first
            // (0,0), second (10,0), center (5,0), giving (-5,0).
            PointF forthPoint = Geometry.GetPointOnLine(center, first, center.GetDistance(second));

            // Turns that point a quarter turn about the center, keeping its distance. Continuing
            // the example, angle PI becomes 3PI/2, so the third point lands at (5,-10), square to
            // the first–second line.
            PointF newThird = Geometry.RotateToAngle(center, forthPoint, (float) (Math.PI/2));

            ChartObject.ThirdPoint.FromPointF(newThird, XTransformationService, YTransformationService);
        }

    }

}
