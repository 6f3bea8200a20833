/*
 * Draws value ruler balloons for the lowest and highest values reported by the extremas
 * calculator, using the low and high line templates of the trade template. Nothing is drawn unless
 * the chart uses price bars and the calculator returns a non-empty range.
 */
namespace SolnoTix.Charts.Layers.ValueRuler
{
    using SolnoTix.Charts.Drawing;
    using SolnoTix.Charts.Interfaces;
    using SolnoTix.Charts.Services.Enums;
    using SolnoTix.Charts.Templates.Interfaces;

    public class ExtremasBaloonsLayer : BaloonsDrawerBase, ILayer
    {
        private readonly IExtremasCalculator _extremasCalculator;
        private readonly IChartTypeService _chartTypeService;

        public ExtremasBaloonsLayer(IGdiService gdiService, IModelTracker modelTracker, IDataFormatterService dataFormatterService, 
            ITemplateService templateService, IYTransformationService yTransformationService, IChartTypeService chartTypeService,
            IExtremasCalculator extremasCalculator) : 
            base(gdiService, modelTracker, dataFormatterService, templateService, yTransformationService)
        {
            _extremasCalculator = extremasCalculator;
            _chartTypeService = chartTypeService;
        }

        #region ILayer Members

        public void Draw(IDrawingContext graphics)
        {
            if (_chartTypeService.BarType != BarType.PriceBar) return;

            var minMax = _extremasCalculator.GetMinMax();
            if (minMax == MinMax.Empty) return;

            var template = TemplateService.GetTradeTemplate();

            // Low and high are decided separately. If only the high template is placed on the Y
            // axis, just the maximum gets a balloon.
            if (template.LowLine.Placement == BalloonPlacement.YAxis)
            {
                DrawBaloon(graphics, template.LowLine, minMax.Min);
            }
            
            if (template.HighLine.Placement == BalloonPlacement.YAxis)
            {
                DrawBaloon(graphics, template.HighLine, minMax.Max);
            }
        }

        #endregion
    }
}
