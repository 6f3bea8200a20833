/*
 * Draws the tick marks and price labels of the value ruler by overriding DrawMark of
 * ValueLinesDrawer. Each call receives the value, the row, the line length and a flag saying
 * whether a label is wanted. Labels are formatted for the current model's market with a formatter
 * fetched anew on every access.
 */
namespace SolnoTix.Charts.Layers.ValueRuler
{
    using SolnoTix.Interfaces;
    using SolnoTix.Charts.Drawing;
    using SolnoTix.Charts.Interfaces;
    using SolnoTix.Charts.Layers.Drawing.Values;

    public class MarksLayer : ValueLinesDrawer
    {
        private readonly IModelTracker _modelTracker;
        private readonly IDataFormatterService _dataFormatterService;

        private IDataFormatter DataFormatter => _dataFormatterService.GetFormatter();

        public MarksLayer(IGdiService gdiService, IModelTracker modelTracker, IDataFormatterService dataFormatterService,
            IDisplaySettingsService displaySettingsService, ITemplateService templateService, IYTransformationService yTransformationService,
            ISizeService chartSizeService, IFrameHolder frameHolder) :
            base(gdiService, displaySettingsService, templateService, yTransformationService, chartSizeService, frameHolder)
        {
            _modelTracker = modelTracker;
            _dataFormatterService = dataFormatterService;
        }

        protected override void DrawMark(IDrawingContext graphics, decimal d, int y, int size, bool isNeedDrawLabel)
        {
            var brushLines = GdiService.CreatePen(RulerTemplate.LineColor);
            if (isNeedDrawLabel)
            {
                var brushFont = GdiService.CreateBrush(RulerTemplate.Font);
                var fontInfo = GdiService.GetFontInfo(RulerTemplate.Font);
                var font = fontInfo.Font;
                // Half the font height moves the label up so it is vertically centered on the mark
                // row. The same half height also indents the label past the major mark width.
                var offset = fontInfo.Height / 2;
                graphics.DrawString(DataFormatter.FormatPrice(d, _modelTracker.Model.Market), font, brushFont, offset + MajorMarkWidth, y - offset);
            }

            // The mark line runs from x equal to size back to 0 on row y, and it is drawn whether
            // or not a label was requested.
            graphics.DrawLine(brushLines, size, y, 0, y);
        }
    }
}
