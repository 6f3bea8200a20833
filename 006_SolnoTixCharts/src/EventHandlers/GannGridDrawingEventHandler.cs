/*
 * Gann grid drawing tool: it reuses the Gann line click-to-create flow, but builds a GannGrid and
 * takes its base scale from the grid template.
 */
using SolnoTix.Charts.Interfaces;
using ChartLib = SolnoTix.Charts.ChartObjects.Implementations;

namespace SolnoTix.Charts.EventHandlers
{
  public class GannGridDrawingEventHandler : GannLineDrawingEventHandler
  {
    public GannGridDrawingEventHandler(IEventHandlerService eventHandlerService, IChartObjectService chartObjectService, IXTransformationService xTransformationService, IYTransformationService yTransformationService, ITemplateService templateService, IChartPropertyRegistry propertyRegistry)
      : base(eventHandlerService, chartObjectService, xTransformationService, yTransformationService, templateService, propertyRegistry)
    {}

    /// <summary>
    /// Read from the templates on each CreateObject call, so a template change applies to the next
    /// grid drawn.
    /// </summary>
    protected override decimal BaseScale
    {
      get { return TemplateService.GetChartObjectTemplates().GannObjects.GannGrid.BaseScale; }
    }

    protected override ChartLib.GannObjectBase CreateGannObject()
    {
      return new ChartLib.GannGrid();
    }
  }
}
