/*
 * Draws horizontal price-level lines for trading balloons and price alerts. Each line sits at the
 * y the y-transformation service gives for its price and ends at the width from the size service.
 * Position balloons start their line at the screen x of their last change date; order, alert and
 * knockout lines start at x 0. Order-style objects also draw a lighter second line at a pending
 * new price when one is set.
 */
using System;
using System.Drawing;
using System.Linq;
using SolnoTix;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using JetBrains.Annotations;

namespace SolnoTix.Charts.Layers.Chart.ObjectDrawers
{
    public class TriggerPriceLineDrawer
    {
        private readonly IDrawingContext _graphics;
        private readonly IGdiService _gdiService;
        private readonly ISizeService _sizeService;
        private readonly IXTransformationService _xTransformationService;
        private readonly IYTransformationService _yTransformationService;

        /// <summary>
        /// All five dependencies are required and checked here. The drawing context is fixed for
        /// the lifetime of the drawer rather than passed per call.
        /// </summary>
        public TriggerPriceLineDrawer(IDrawingContext graphics, IGdiService gdiService, ISizeService sizeService, IXTransformationService xTransformationService, IYTransformationService yTransformationService)
        {
            if (graphics == null)
                throw new ArgumentNullException(nameof(graphics));
            if (gdiService == null)
                throw new ArgumentNullException(nameof(gdiService));
            if (sizeService == null)
                throw new ArgumentNullException(nameof(sizeService));
            if (xTransformationService == null)
                throw new ArgumentNullException(nameof(xTransformationService));
            if (yTransformationService == null)
                throw new ArgumentNullException(nameof(yTransformationService));

            _graphics = graphics;
            _gdiService = gdiService;
            _sizeService = sizeService;
            _xTransformationService = xTransformationService;
            _yTransformationService = yTransformationService;
        }

        public void Draw([NotNull] PositionBalloon balloon)
        {
            var linePen = _gdiService.CreatePen(balloon.GetLineColor(), balloon.GetLineWidth());
            // The line starts at the x of the position's last change, so it covers only the chart
            // from that date to the right edge.
            var startX = _xTransformationService.GetScreenXByDate(balloon.Position.LastChangeDate);
            DrawLevelLine(linePen, balloon.TriggerPrice, startX);
        }

        public void Draw([NotNull] AmalgamatePositionBalloon balloon)
        {
            var linePen = _gdiService.CreatePen(balloon.GetLineColor(), balloon.GetLineWidth());
            var startX = _xTransformationService.GetScreenXByDate(balloon.LastChangeDate);
            DrawLevelLine(linePen, balloon.TriggerPrice, startX);
        }        
        
        public void Draw([NotNull] AttachedOrderBalloon balloon)
        {
            DrawPriceLevels(balloon);
        }

        public void Draw([NotNull] ConditionalOrderBalloon balloon)
        {
            DrawPriceLevels(balloon);
        }

        public void Draw([NotNull] PriceAlertObject priceAlert)
        {
            DrawPriceLevels(priceAlert);
        }

        public void Draw([NotNull] IndicatorOrderBalloon orderBalloon)
        {
            DrawPriceLevels(orderBalloon);
        }

        public void Draw([NotNull] KnockoutLevelBalloon balloon)
        {
            // Only the first position's knockout level is used. With no positions, or a null
            // level, nothing is drawn.
            var knockoutLevel = balloon.Positions.FirstOrDefault()?.KnockoutLevel;
            if (!knockoutLevel.HasValue)
                return;

            var template = balloon.GetLineTemplate();
            // Unlike the other lines, the pen comes from the balloon's line template rather than
            // from a separate colour and width.
            var pen = _gdiService.CreatePen(template);

            DrawLevelLine(pen, knockoutLevel.Value);
        }

        private void DrawPriceLevels([NotNull] PriceLevelBalloonObject balloon)
        {
            var color = balloon.GetLineColor();
            var width = balloon.GetLineWidth();

            var linePen = _gdiService.CreatePen(color, width);
            DrawLevelLine(linePen, balloon.TriggerPrice);

            // NewPrice is optional. When it is set, a second line in a lighter pen of the same
            // colour and width marks that price alongside the trigger line.
            if (!balloon.NewPrice.HasValue)
                return;

            var newLinePen = _gdiService.CreateLightPen(color, width);
            DrawLevelLine(newLinePen, balloon.NewPrice.Value);
        }

        /// <summary>
        /// With the default startX of 0, the line spans the whole chart width from the left edge.
        /// </summary>
        private void DrawLevelLine(Pen linePen, decimal price, float startX = 0)
        {
            var startY = (float)_yTransformationService.GetYByValue(price);
            _graphics.DrawLine(linePen, startX, startY, _sizeService.GetWidth(), startY);
        }
    }
}
