/*
 * Trend line by angle drawn by dragging. Create places both ends at the first point with the
 * horizontal line shown. Resize moves only the end point while the pointer moves.
 * OnResizeCompleted hides the horizontal line.
 */
using SolnoTix.Charts.Interfaces;
using ChartsLib = SolnoTix.Charts.ChartObjects.Implementations;
using ChartPoint = SolnoTix.Charts.ChartObjects.Implementations.Helpers.ChartPoint;

namespace SolnoTix.Charts.EventHandlers
{
  public class TrendLineByAngleDrawingEventHandler : ResizeOnCreateEventHandler<ChartsLib.TrendLineByAngle>
  {
    public TrendLineByAngleDrawingEventHandler(IEventHandlerService eventHandlerService, 
              IXTransformationService xTransformationService,
              IYTransformationService yTransformationService,
              IPeriodService periodService,
              IChartObjectService chartObjectService,
              IDrawRequestor drawRequestor,
              IChartPropertyRegistry propertyRegistry)
      : base(eventHandlerService, xTransformationService, yTransformationService, periodService, chartObjectService,
             drawRequestor, propertyRegistry)
    {}


    /// <summary>
    /// Both ends start as separate copies of the first point, so the line begins with zero length
    /// and does not share the caller's ChartPoint.
    /// </summary>
    protected override ChartsLib.TrendLineByAngle Create(ChartPoint chartPoint)
    {
      return new ChartsLib.TrendLineByAngle
      {
        StartPoint = new ChartPoint {Date = chartPoint.Date, Value = chartPoint.Value},
        EndPoint = new ChartPoint {Date = chartPoint.Date, Value = chartPoint.Value},
        IsHorizontalLineVisible = true
      };
    }

    protected override void Resize(ChartPoint chartPoint)
    {
      if (ChartObject != null)
      {
        // A fresh ChartPoint replaces EndPoint on each step, and the start point is never touched.
        ChartObject.EndPoint = new ChartPoint {Date = chartPoint.Date, Value = chartPoint.Value};
      }
    }

    /// <summary>
    /// The horizontal line is visible only while the line is being sized.
    /// </summary>
    protected override void OnResizeCompleted()
    {
      if (ChartObject != null)
      {
        ChartObject.IsHorizontalLineVisible = false;
      }
    }
  }
}
