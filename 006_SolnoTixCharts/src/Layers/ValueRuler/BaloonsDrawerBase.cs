/*
 * Shared base for value ruler layers that draw a rounded label, a balloon, at a vertical position.
 * Subclasses pass either a price or a ready y and text. A price is formatted for the model's
 * market and mapped to a y coordinate. The balloon is then sized to the ruler width and styled
 * from its template.
 */
namespace SolnoTix.Charts.Layers.ValueRuler
{
    using IxneDor.Helpers;
    using GALVENO.UI.Core;
    using SolnoTix.Charts.Drawing;
    using SolnoTix.Charts.Interfaces;
    using SolnoTix.Charts.Layers.Drawing.Values;
    using SolnoTix.Charts.Templates.Interfaces;

    public class BaloonsDrawerBase
    {
        protected internal const int BaloonCornerRadius = 5;
        protected IModelTracker ModelTracker { get; }
        protected ITemplateService TemplateService { get; }
        protected IYTransformationService YTransformationService { get; }
        private readonly IGdiService _gdiService;
        private readonly IDataFormatterService _dataFormatterService;

        public BaloonsDrawerBase(
            IGdiService gdiService,
            IModelTracker modelTracker,
            IDataFormatterService dataFormatterService,
            ITemplateService templateService,
            IYTransformationService yTransformationService)
        {
            _gdiService = gdiService;
            ModelTracker = modelTracker;
            _dataFormatterService = dataFormatterService;
            TemplateService = templateService;
            YTransformationService = yTransformationService;
        }

        protected void DrawBaloon(IDrawingContext graphics, IBalloonTemplate template, decimal value)
        {
            var text = _dataFormatterService.GetFormatter().FormatPrice(value, ModelTracker.Model.Market);
            var y = YTransformationService.GetYByValue(value).ToInt();

            DrawBaloon(graphics, template, y, text);
        }

        protected void DrawBaloon(IDrawingContext graphics, IBalloonTemplate template, int y, string text,
            bool multiline = false)
        {
            var font = _gdiService.CreateFont(template.Font);
            var brush = _gdiService.CreateBrush(template.LabelColor);
            var pen = _gdiService.CreatePen(template.BorderColor);
            var brushFont = _gdiService.CreateBrush(template.Font.Color);

            // Centers a single-line balloon on y. With a font height of 14 and y of 100, the top
            // edge lands at 93.
            var offset = y - font.Height / 2;
            // The template width is scaled by the screen factor and truncated; for example, 60
            // times 1.25 gives 75 pixels. The balloon spans this width starting at x 0.
            var verticalRulerWidth = (int)(TemplateService.GetRulerTemplate().VeriticalRulerWidth * Screen.ScaleX);

            int balloonHeight;
            if (multiline)
            {
                // For multiline text the height comes from measuring the whole string, but the top
                // still sits half a single font height above y. Additional lines therefore extend
                // the balloon downward.
                balloonHeight = (int) graphics.MeasureString(text, font).Height;
            }
            else
            {
                balloonHeight = font.Height;
            }

            graphics.DrawRoundRectangle(0, offset, verticalRulerWidth, balloonHeight, BaloonCornerRadius, false, brush, pen);

            var x = font.Height / 2 + ValueLinesDrawer.MajorMarkWidth;
            graphics.DrawString(text, font, brushFont, x, offset);
        }
    }
}
