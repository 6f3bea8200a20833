/*
 * Draws the latest tick's price as a rounded balloon on the vertical value ruler. Drawing happens
 * only when the current-rate template places its balloon on the Y axis and a latest tick exists.
 * The price for the model's selected price type sets the vertical position. The displayed text
 * comes from the trade text builder, so the label and its position come from different sources.
 */
using System;
using System.Drawing;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers.Drawing.Values;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.Charts.Layers;

namespace SolnoTix.Charts.Layers.ValueRuler
{
    internal class TickLayer : ValueRulerBaloonsDrawer, ILayer
    {
        private readonly ITickService _tickService;
        private readonly ITradeTextBuilder _tradeTextBuilder;

        public TickLayer(IGdiService gdiService, IModelTracker modelTracker, IDataFormatterService dataFormatterService, ITickService tickService, ITemplateService templateService, IYTransformationService yTransformationService, ITradeTextBuilder tradeTextBuilder)
            : base(gdiService, modelTracker, dataFormatterService, templateService, yTransformationService)
        {
            if (tickService == null)
            {
                throw new ArgumentNullException("tickService");
            }
            _tickService = tickService;
            _tradeTextBuilder = tradeTextBuilder;
        }

        public void Draw(IDrawingContext graphics)
        {
            var template = TemplateService.GetTradeTemplate().CurrentRate;
            if (template.Placement != SolnoTix.Charts.Templates.Interfaces.BalloonPlacement.YAxis)
            {
                return;
            }
            var tick = _tickService.GetLatestTick();
            if (tick == null)
            {
                return;
            }
            var value = tick.GetPrice(ModelTracker.Model.SelectedPriceType);
            var text = _tradeTextBuilder.GetCurrentRateText();
            // The balloon is centered on the price line by lifting it half a font height: a price
            // at y 200 with a 14 pixel font starts the balloon at 193.
            var y = (int)YTransformationService.GetYByValue(value);
            var font = GdiService.CreateFont(template.Font);
            // The height is taken from the measured text, unlike DrawValueRulerBaloon, which uses
            // the font height.
            var size = graphics.MeasureString(text, font);
            DrawBaloon(graphics, 0, y - font.Height / 2, RulerTemplate.VeriticalRulerWidth, (int) size.Height, BaloonCornerRadius, font.Height / 2 + ValueLinesDrawer.MajorMarkWidth,
                       text, font, template.Font.Color, template.LabelColor, template.BorderColor);
        }
    }
}
