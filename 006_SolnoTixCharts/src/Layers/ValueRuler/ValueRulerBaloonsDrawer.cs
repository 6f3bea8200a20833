/*
 * Base for layers that draw labels on the vertical value ruler as rounded balloons. It holds the
 * shared services and exposes the data formatter and the ruler template as properties that query
 * their services on every read. A change of formatter or template is therefore picked up on the
 * next draw. DrawValueRulerBaloon turns a price into formatted text and a Y position and hands
 * both to DrawBaloon, which fills and outlines a rounded rectangle and writes the text inside it.
 */
using System;
using System.Drawing;
using IxneDor.Interfaces;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers.Drawing.Values;
using SolnoTix.Charts.Templates;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.Interfaces;

namespace SolnoTix.Charts.Layers.ValueRuler
{
    internal class ValueRulerBaloonsDrawer
    {
        protected const int BaloonCornerRadius = 5;
        protected readonly IGdiService GdiService;
        /// <summary>
        /// Fetched from the service on each read rather than cached at construction.
        /// </summary>
        protected IDataFormatter DataFormatter
        {
            get
            {
                return _dataFormatterService.GetFormatter();
            }
        }

        protected ITemplateService TemplateService { get; private set; }

        protected IRulerTemplate RulerTemplate
        {
            get
            {
                return TemplateService.GetRulerTemplate();
            }
        }

        protected IYTransformationService YTransformationService { get; private set; }
        protected readonly IModelTracker ModelTracker;
        private readonly IDataFormatterService _dataFormatterService;

        public ValueRulerBaloonsDrawer(IGdiService gdiService, IModelTracker modelTracker, IDataFormatterService dataFormatterService, ITemplateService templateService, IYTransformationService yTransformationService)
        {
            if (gdiService == null)
            {
                throw new ArgumentNullException("gdiService");
            }
            if (modelTracker == null)
            {
                throw new ArgumentNullException("modelTracker");
            }
            if (dataFormatterService == null)
            {
                throw new ArgumentNullException("dataFormatterService");
            }
            if (templateService == null)
            {
                throw new ArgumentNullException("templateService");
            }
            if (yTransformationService == null)
            {
                throw new ArgumentNullException("yTransformationService");
            }
            GdiService = gdiService;
            ModelTracker = modelTracker;
            _dataFormatterService = dataFormatterService;
            TemplateService = templateService;
            YTransformationService = yTransformationService;
        }

        protected void DrawValueRulerBaloon(Context graphics, decimal value, IBalloonTemplate template)
        {
            var formattedPrice = DataFormatter.FormatPrice(value, ModelTracker.Model.Market);
            // This is the Y position of the price; the balloon top is placed half a font height
            // above it so the label straddles the price line.
            var x = (int)YTransformationService.GetYByValue(value);
            var font = GdiService.CreateFont(template.Font);
            // The text starts half a font height plus the ruler's major mark width in from the
            // left edge; a 14 pixel font and a mark width of 4 would give an offset of 11.
            DrawBaloon(graphics, 0, x - font.Height / 2, RulerTemplate.VeriticalRulerWidth, font.Height, BaloonCornerRadius, font.Height / 2+ ValueLinesDrawer.MajorMarkWidth,
                       formattedPrice, font, template.Font.Color, template.LabelColor, template.BorderColor);
        }

        /// <summary>
        /// Brushes and the pen are created on each call from the given colors. The rectangle is
        /// drawn before the text so the text lands on top of the fill.
        /// </summary>
        protected void DrawBaloon(IDrawingContext graphics, int x, int y, int width, int height, int cornerRadius, int textOffset,string text, Font font, Color textColor, Color fillingColor, Color borderColor)
        {
            var brush = GdiService.CreateBrush(fillingColor);
            var pen = GdiService.CreatePen(borderColor);
            var textBrush = GdiService.CreateBrush(textColor);
            graphics.DrawRoundRectangle( x, y, width, height, cornerRadius, false, brush, pen);
            // The text sits at the balloon's top edge, shifted right only by textOffset.
            graphics.DrawString(text, font, textBrush, x+textOffset, y);
        }
    }
}
