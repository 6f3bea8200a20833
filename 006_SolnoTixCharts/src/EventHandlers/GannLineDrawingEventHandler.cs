/*
 * Creates a Gann object with a single click. The click's screen point is turned into a date and a
 * value through the X and Y transformation services. The object comes from the overridable
 * CreateGannObject and gets a fixed run and the template's base scale. Subclasses override
 * CreateGannObject and BaseScale to make fans and grids.
 */
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.Interfaces;
using JetBrains.Annotations;
using System;
using System.Windows;
using ChartLib = SolnoTix.Charts.ChartObjects.Implementations;

namespace SolnoTix.Charts.EventHandlers
{
  public class GannLineDrawingEventHandler : ClickDrawingEventHandlerBase
  {
    protected readonly ITemplateService TemplateService;
    /// <summary>
    /// Every new Gann object gets this same run, whatever its type.
    /// </summary>
    private const int GannBaseRun = 10;

    protected virtual decimal BaseScale
    {
      get { return TemplateService.GetChartObjectTemplates().GannObjects.GannLine.BaseScale; }
    }

    public GannLineDrawingEventHandler(IEventHandlerService eventHandlerService, [NotNull] IChartObjectService chartObjectService, [NotNull] IXTransformationService xTransformationService, [NotNull] IYTransformationService yTransformationService, ITemplateService templateService, IChartPropertyRegistry propertyRegistry)
      : base(eventHandlerService, propertyRegistry, chartObjectService, xTransformationService, yTransformationService)
    {
      TemplateService = templateService;
    }

    protected override IChartObject CreateObject(Guid frameId, Point point)
    {
      var gann = CreateGannObject();
      gann.StartPoint.Date = XTransformationService.GetDateByScreenX(point.X);
      // The Y coordinate is cast to decimal because the Y service works in decimals.
      gann.StartPoint.Value = YTransformationService.GetValueByY((decimal) point.Y);
      gann.Run = GannBaseRun;
      gann.Scale = BaseScale;
      gann.FrameId = frameId;
      return gann;
    }

    /// <summary>
    /// Virtual factory; the fan and grid handlers override it so that CreateObject fills in their
    /// object types.
    /// </summary>
    protected virtual ChartLib.GannObjectBase CreateGannObject()
    {
      return new ChartLib.GannLine();
    }
  }
}
