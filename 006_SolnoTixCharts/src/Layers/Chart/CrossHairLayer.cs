/*
 * Draws the crosshair and, while a point is held down, a measuring line from the press point to
 * the current pointer position, with a label. Draw loads the crosshair template into a field and
 * builds the pen, brushes and font from it. The crosshair lines are drawn in every frame; the
 * offset line and the label are drawn only in the frame reported as pressed. The label text is
 * built first and the rectangle is sized from it, so a label is drawn only when both points are
 * available.
 */
using System;
using System.Drawing;
using SolnoTix.Interfaces;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.Interfaces;
using Rectangle = System.Drawing.Rectangle;

namespace SolnoTix.Charts.Layers.Chart
{
    public class CrossHairLayer : ILayer
    {
        /// <summary>
        /// A formatter is fetched from the service on each access rather than cached.
        /// </summary>
        private IDataFormatter DataFormatter => _dataFormatterService.GetFormatter();

        private readonly IGdiService _gdiService;
        private readonly IModelTracker _modelTracker;
        private readonly IDataFormatterService _dataFormatterService;
        private readonly ICrossHairService _crossHairService;
        private readonly IFrameHolder _frameHolder;
        private readonly ISizeService _sizeService;
        private readonly IXTransformationService _xTransformationService;
        private readonly IYTransformationService _yTransformationService;
        private readonly ITemplateService _templateService;
        /// <summary>
        /// Set at the start of each visible Draw and read by DrawCrossHair and DrawCrossHairLabel,
        /// so those helpers must run after it is loaded.
        /// </summary>
        private ICrossHairTemplate _crossHairTemplate;
        /// <summary>
        /// Pixels added on each side of the measured label text.
        /// </summary>
        private const int RectanglePadding = 3;

        public CrossHairLayer(
            IGdiService gdiService, IModelTracker modelTracker, IDataFormatterService dataFormatterService,
            ICrossHairService crossHairService, IFrameHolder frameHolder, ISizeService sizeService, IXTransformationService xTransformationService,
            IYTransformationService yTransformationService, ITemplateService templateService)
        {
            _gdiService = gdiService;
            _modelTracker = modelTracker;
            _dataFormatterService = dataFormatterService;
            _crossHairService = crossHairService;
            _frameHolder = frameHolder;
            _sizeService = sizeService;
            _xTransformationService = xTransformationService;
            _yTransformationService = yTransformationService;
            _templateService = templateService;
        }

        public void Draw(IDrawingContext graphics)
        {
            if (!_crossHairService.IsVisible)
                return;
            _crossHairTemplate = _templateService.GetCrossHairTemplate();
            var pen = _gdiService.CreatePen(_crossHairTemplate.Line);
            var backgroundBrush = _gdiService.CreateBrush(_crossHairTemplate.LabelColor);
            var font = _gdiService.CreateFont(_crossHairTemplate.Font);
            var fontBrush = _gdiService.CreateBrush(_crossHairTemplate.Font);

            DrawCrossHair(graphics, pen);
            // Crosshair lines appear in every frame, but the measuring line and label appear only
            // in the frame where the press happened.
            if (_frameHolder.Frame.Id != _crossHairService.GetPressedFrame())
                return;
            DrawOffsetLine(graphics, pen);
            DrawCrossHairLabel(graphics, backgroundBrush, font, fontBrush);
        }

        private string GetLabelText()
        {
            var keyDownPoint = _crossHairService.GetKeyDownPoint();
            if (keyDownPoint == null)
                return string.Empty;
            var positionPoint = _crossHairService.GetPositionPoint();
            if (positionPoint == null)
                return string.Empty;
            // The bar count is the absolute difference between the bar indices under the two x
            // positions, so dragging left or right gives the same positive number.
            var bars = Math.Abs(_xTransformationService.GetIndexByScreenX((int)keyDownPoint.Value.X) - _xTransformationService.GetIndexByScreenX((int)positionPoint.Value.X));
            // Frames of any type other than Bars show only the bar count.
            if (_frameHolder.Frame.Type != FrameType.Bars)
                return bars.ToString();
            var market = _modelTracker.Model.Market;
            // Prices are truncated, not rounded, to the market's decimal places. With 2 places,
            // 1.23789 becomes 123.789, then 123, then 1.23.
            var multiplyOperand = (decimal)(Math.Pow(10, market.PriceDecimalPlaces));
            var yKeyDownValue = decimal.Truncate(_yTransformationService.GetValueByY((int)keyDownPoint.Value.Y) * multiplyOperand)/multiplyOperand;
            var yPositionValue = decimal.Truncate(_yTransformationService.GetValueByY((int)positionPoint.Value.Y) * multiplyOperand)/multiplyOperand;
            var priceDiff = Math.Abs(yKeyDownValue - yPositionValue);
            // The third figure is the price difference as a percentage of the truncated price at
            // the pointer, rounded to two decimals. For example, 1.10 pressed and 1.00 current
            // gives 10.00. A zero current price gives 0, which avoids a division by zero.
            var point = yPositionValue == decimal.Zero ? decimal.Zero : decimal.Round(new decimal(100) * priceDiff / yPositionValue, 2);
            // Unlike the two values above, the last figure uses the untruncated price at the
            // pointer.
            var pointYValue = _yTransformationService.GetValueByY((int)positionPoint.Value.Y);
            return $"{bars} / {DataFormatter.FormatPrice(priceDiff, market)} / {point} / {DataFormatter.FormatPrice(pointYValue, market)}";
        }

        private Rectangle GetLabelRect(IDrawingContext graphics, string text, Font font)
        {
            var labelSize = graphics.MeasureString(text, font);
            labelSize.Width += RectanglePadding * 2;
            labelSize.Height += RectanglePadding * 2;
            // Value is read without null checks. This relies on the caller having received
            // non-empty text, which GetLabelText returns only when both points exist.
            var endPoint = _crossHairService.GetPositionPoint().Value;
            var originPoint = _crossHairService.GetKeyDownPoint().Value;
            // The label sits at the pointer on the side away from the press point. When the
            // pointer moves right or down, the label extends from the pointer; otherwise it is
            // shifted back by its own size. For example, a label 56 pixels wide with the pointer
            // at x 200 and the press at x 300 starts at x 144.
            var startPointX = endPoint.X > originPoint.X ? endPoint.X : endPoint.X - labelSize.Width;

            var startPointY = endPoint.Y > originPoint.Y ? endPoint.Y : endPoint.Y - labelSize.Height;

            return new Rectangle((int)startPointX, (int)startPointY, (int)labelSize.Width, (int)labelSize.Height);
        }

        private void DrawCrossHairLabel(IDrawingContext graphics, Brush backgroundBrush, Font font, Brush fontBrush)
        {
            var labelText = GetLabelText();
            if (string.IsNullOrEmpty(labelText))
                return;
            var labelRect = GetLabelRect(graphics, labelText, font);
            // Fill first, then border, then text, so the border and text stay on top of the
            // background.
            graphics.FillRectangle(backgroundBrush, labelRect);
            graphics.DrawRectangle(_gdiService.CreatePen(_crossHairTemplate.BorderColor, _crossHairTemplate.BorderWidth), labelRect);
            // Text starts inside the padding, matching the extra size added in GetLabelRect.
            graphics.DrawString(labelText, font, fontBrush, labelRect.X + RectanglePadding, labelRect.Y + RectanglePadding, true);
        }

        private void DrawOffsetLine(IDrawingContext graphics, Pen pen)
        {
            var keyDownPoint = _crossHairService.GetKeyDownPoint();
            if (keyDownPoint == null)
                return;
            var positionPoint = _crossHairService.GetPositionPoint();
            if (positionPoint == null)
                return;
            // Joins the press point to the pointer; it is skipped unless both points exist.
            graphics.DrawLine(pen, (int)keyDownPoint.Value.X, (int)keyDownPoint.Value.Y, (int)positionPoint.Value.X, (int)positionPoint.Value.Y);
        }

        private void DrawCrossHair(IDrawingContext graphics, Pen pen)
        {
            // The press point, when present, takes priority, so the crosshair stays on it while
            // measuring; otherwise the crosshair follows the pointer.
            var point = _crossHairService.GetKeyDownPoint() ?? _crossHairService.GetPositionPoint();
            if (point == null)
                return;
            var positionX = (int)point.Value.X;
            var positionY = (int)point.Value.Y;
            if (_crossHairTemplate.ShowVerticalLineCursor)
                graphics.DrawLine(pen, positionX, 0, positionX, _sizeService.GetHeight());
            // The horizontal line is drawn only in the frame the pointer last moved in.
            if (_crossHairService.GetMovedFrame() != _frameHolder.Frame.Id)
                return;

            if (_crossHairTemplate.ShowHorizontalLineCursor)
                graphics.DrawLine(pen, 0, positionY, _sizeService.GetWidth(), positionY);
        }
    }
}
