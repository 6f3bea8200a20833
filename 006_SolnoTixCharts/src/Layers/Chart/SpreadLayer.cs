/*
 * Shades the band between the latest tick's bid and ask prices across the full chart width. When
 * the appearance template enables it, the layer also draws a current-rate line at the price for
 * the model's selected price type. Nothing is drawn until a tick exists.
 */
using System;
using IxneDor.Algo.Interfaces;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.Interfaces;
using GALVENO.UI.Helpers;

namespace SolnoTix.Charts.Layers.Chart
{
    public class SpreadLayer : ILayer
    {
        private readonly IGdiService _gdiService;
        private readonly ITickService _tickService;
        private readonly IYTransformationService _yTransformationService;
        private readonly ITemplateService _templateService;
        private readonly ISizeService _sizeService;
        private readonly IModelTracker _modelTracker;

        public SpreadLayer(
            IGdiService gdiService, ITickService tickService, 
            IYTransformationService yTransformationService, ITemplateService templateService, 
            ISizeService sizeService, IModelTracker modelTracker)
        {
            _gdiService = gdiService;
            _tickService = tickService;
            _yTransformationService = yTransformationService;
            _templateService = templateService;
            _sizeService = sizeService;
            _modelTracker = modelTracker;
        }

        public void Draw(IDrawingContext graphics)
        {
            var tick = _tickService.GetLatestTick();
            if (tick == null)
                return;
            var bidPixel = (float)_yTransformationService.GetYByValue(tick.Bid);
            var askPixel = (float)_yTransformationService.GetYByValue(tick.Ask);
            // Taking the min and max makes the band independent of which price maps to the smaller
            // y.
            var top = Math.Min(bidPixel, askPixel);
            var bottom = Math.Max(bidPixel, askPixel);
            var surface = _templateService.GetSurfaceTemplate();
            // The template's transparency value is cast to int before it is applied to the spread
            // color.
            var spreadColor = surface.SpreadColor.SetTransparency((int)surface.SpreadTransparency);
            // The extra pixel makes the band include both edges and keeps it one pixel tall when
            // bid and ask coincide. For example, pixels 115 and 120 give a height of 6.
            graphics.FillRectangle(_gdiService.CreateBrush(spreadColor), 0f, top, (float)_sizeService.GetWidth(), bottom - top + 1f);
            if (_templateService.GetAppearanceTemplate().ShowHide.ShowCurrentRateLine)
            {
                var yPosition = (float)_yTransformationService.GetYByValue(tick.GetPrice(_modelTracker.Model.SelectedPriceType));
                var template = _templateService.GetTradeTemplate().CurrentRate;
                // Drawn after the fill, so the rate line appears over the spread band.
                graphics.DrawLine(_gdiService.CreatePen(template.Line), 0f, yPosition, (float)_sizeService.GetWidth(), yPosition);
            }
        }
    }
}
