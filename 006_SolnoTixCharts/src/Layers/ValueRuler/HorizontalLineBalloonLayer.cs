/*
 * Draws a value ruler balloon for every horizontal line chart object, using the one balloon
 * template for horizontal lines from the chart object templates.
 */
namespace SolnoTix.Charts.Layers.ValueRuler
{
    using IxneDor.Algo.Interfaces;
    using IxneDor.Collections;
    using IxneDor.Helpers;
    using SolnoTix.Charts.ChartObjects.Implementations;
    using SolnoTix.Charts.Drawing;
    using SolnoTix.Charts.Interfaces;
    using System.Linq;

    public class HorizontalLineBalloonLayer : BaloonsDrawerBase, ILayer
    {
        private readonly IChartObjectService _chartObjectService;

        public HorizontalLineBalloonLayer(
            IGdiService gdiService, 
            IModelTracker modelTracker, 
            IDataFormatterService dataFormatterService, 
            ITemplateService templateService,
            IYTransformationService yTransformationService,
            IChartObjectService chartObjectService) :
            base(gdiService, modelTracker, dataFormatterService, templateService, yTransformationService)
        {
            _chartObjectService = chartObjectService;
        }

        public void Draw(IDrawingContext graphics)
        {
            var template = TemplateService.GetChartObjectTemplates().ChartLines.HorizontalLine.Baloon;
            
            // Ordering by the selection flag puts unselected lines first, since false sorts before
            // true, so selected lines' balloons are drawn last over any overlapping ones. The
            // stable sort keeps the service's order within each group.
            _chartObjectService
                .ListAll<HorizontalLine>()
                .OrderBy(e => e.IsSelected)
                .Foreach(e => DrawBaloon(graphics, template, e.Value));
        }
    }
}
