/*
 * Gann fan drawing tool: it reuses the Gann line click-to-create flow, but builds a GannFan and
 * takes its base scale from the fan template.
 */
using SolnoTix.Charts.Interfaces;
using ChartLib = SolnoTix.Charts.ChartObjects.Implementations;

namespace SolnoTix.Charts.EventHandlers
{
  public class GannFanDrawingEventHandler : GannLineDrawingEventHandler
  {
    public GannFanDrawingEventHandler(IEventHandlerService eventHandlerService, IChartObjectService chartObjectService, IXTransformationService xTransformationService, IYTransformationService yTransformationService, ITemplateService templateService, IChartPropertyRegistry propertyRegistry)
      : base(eventHandlerService, chartObjectService, xTransformationService, yTransformationService, templateService, propertyRegistry)
    {}

    /// <summary>
    /// Read from the templates on each CreateObject call, so a template change applies to the next
    /// fan drawn.
    /// </summary>
    protected override decimal BaseScale
    {
      get { return TemplateService.GetChartObjectTemplates().GannObjects.GannFan.BaseScale; }
    }

    protected override ChartLib.GannObjectBase CreateGannObject()
    {
      return new ChartLib.GannFan();
    }
  }
}
