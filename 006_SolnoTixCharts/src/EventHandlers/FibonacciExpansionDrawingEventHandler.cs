/*
 * Draws a Fibonacci expansion from one drag. The click sets all three points to one spot. Each
 * move places the second point under the cursor and puts the third point at a position derived
 * from the object's major line in screen space. The third point therefore always follows the first
 * two while dragging.
 */
using System.Drawing;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers
{
    public class FibonacciExpansionDrawingEventHandler : ResizeOnCreateEventHandler<FibonacciExpansion>
    {
        public FibonacciExpansionDrawingEventHandler(IEventHandlerService eventHandlerService,
            IXTransformationService xTransformationService, IYTransformationService yTransformationService,
            IPeriodService periodService, IChartObjectService chartObjectService, IDrawRequestor drawRequestor, IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, xTransformationService, yTransformationService, periodService, chartObjectService, drawRequestor, propertyRegistry)
        {
        }

        /// <summary>
        /// Three separate ChartPoints hold the same click date and value, so later assignments to
        /// one point leave the others alone.
        /// </summary>
        protected override FibonacciExpansion Create(ChartPoint point)
        {
            return new FibonacciExpansion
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

        protected override void  Resize(ChartPoint chartPoint)
        {
            ChartObject.SecondPoint = new ChartPoint
                                      {
                                          Date = chartPoint.Date,
                                          Value = chartPoint.Value 
                                      };

            // The line is read after SecondPoint changes, so it reflects the new cursor position.
            Line line = ChartObject.GetMajorLine(XTransformationService, YTransformationService);
            // Puts the third point half of Dx past X2 and half of Dy back from Y2. For example,
            // X2=100, Y2=50, Dx=40, Dy=20 gives (120, 40). The result is converted back to chart
            // coordinates.
            ChartObject.ThirdPoint.FromPointF(new PointF(line.X2 + (line.Dx/2), line.Y2 - (line.Dy/2)), XTransformationService, YTransformationService);
        }
    }

}
