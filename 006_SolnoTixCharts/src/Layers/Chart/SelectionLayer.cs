/*
 * Outlines the current selection in this frame, either as a rectangle or as a range marked by two
 * full-height vertical lines. The outline color is computed by ColorHelper.Inverse from the
 * surface background color.
 */
using System.Drawing;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using GALVENO.UI.Helpers;

namespace SolnoTix.Charts.Layers.Chart
{
    public class SelectionLayer : ILayer
    {
        private readonly IGdiService _gdiService;
        private readonly ISelectionService _selectionService;
        private readonly IFrameHolder _frameHolder;
        private readonly ISizeService _chartSizeService;
        private readonly ITemplateService _templateService;

        public SelectionLayer(
            IGdiService gdiService, ISelectionService selectionService, IFrameHolder frameHolder,
            ISizeService chartSizeService, ITemplateService templateService)
        {
            _gdiService = gdiService;
            _selectionService = selectionService;
            _frameHolder = frameHolder;
            _chartSizeService = chartSizeService;
            _templateService = templateService;
        }

        public void Draw(IDrawingContext graphics)
        {
            // Both the per-frame check, which uses the current frame's id, and the null check must
            // pass before anything is drawn.
            if (!_selectionService.HasSelection(_frameHolder.Frame.Id))
                return;
            var selection = _selectionService.Selection;
            if (selection == null)
                return;
            var rect = selection.Rectangle;
            var pen = _gdiService.CreatePen(ColorHelper.Inverse(_templateService.GetSurfaceTemplate().BackgroundColor));
            // Selection types other than Rectangle and Range draw nothing.
            if (selection.Type == SelectionType.Rectangle)
                graphics.DrawRectangle(pen, rect);
            else if (selection.Type == SelectionType.Range)
            {
                // For a range only the left and right edges are used; the lines run from 0 to the
                // chart height and ignore the rectangle's top and bottom.
                var size = _chartSizeService.GetHeight();
                graphics.DrawLine(pen, rect.Left, 0, rect.Left, size);
                graphics.DrawLine(pen, rect.Right, 0, rect.Right,size);
            }
        }
    }
}
