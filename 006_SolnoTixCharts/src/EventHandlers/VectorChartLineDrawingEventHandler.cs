/*
 * Draws a straight vector line by dragging. The click fixes the start point, and the end point
 * follows the cursor. The generic parameter picks the concrete line type to create, while the base
 * handler works with VectorChartLine. Subclasses reach their own type by casting.
 */
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers
{

    /// <summary>
    /// T needs a parameterless constructor because Create instantiates it directly. ChartObject
    /// stays typed as VectorChartLine.
    /// </summary>
    public class VectorChartLineDrawingEventHandler<T> : ResizeOnCreateEventHandler<VectorChartLine> where T : VectorChartLine, new()
    {
        public VectorChartLineDrawingEventHandler(IEventHandlerService eventHandlerService,
            IXTransformationService xTransformationService, IYTransformationService yTransformationService,
            IPeriodService periodService, IChartObjectService chartObjectService, IDrawRequestor drawRequestor, IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, xTransformationService, yTransformationService, periodService, chartObjectService, drawRequestor, propertyRegistry)
        {
        }

        /// <summary>
        /// Start and end get separate ChartPoints with the click's date and value. The line
        /// therefore begins with zero length until the first mouse move.
        /// </summary>
        protected override VectorChartLine Create(ChartPoint chartPoint)
        {
            return new T()
                   {
                       StartPoint =
                           new ChartPoint
                           {
                               Date = chartPoint.Date,
                               Value = chartPoint.Value
                           },
                       EndPoint =
                           new ChartPoint
                           {
                               Date = chartPoint.Date,
                               Value = chartPoint.Value
                           }
                   };
        }

        protected override void Resize(ChartPoint chartPoint)
        {
            // Only the end point changes. A new ChartPoint is assigned on each move, and the start
            // point stays at the click.
            ChartObject.EndPoint = new ChartPoint
                          {
                              Date = chartPoint.Date,
                              Value = chartPoint.Value
                          };
        }

    }

}
