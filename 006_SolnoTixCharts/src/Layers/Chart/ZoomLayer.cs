/*
 * Outlines the zoom selection on the chart surface. Draw first asks the zoom service whether the
 * current frame's id has a selection. It then strokes only rectangle-type selections, with a pen
 * in the inverse of the surface background colour so that the outline stands out.
 */
using System.Drawing;
using GALVENO.UI.Helpers;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Layers.Chart {
  public class ZoomLayer : ILayer {

    private readonly IGdiService _gdiService;
    private readonly IZoomService _zoomService;
    private readonly IFrameHolder _frameHolder;
    private readonly ITemplateService _templateService;

    public ZoomLayer (IGdiService gdiService, IZoomService zoomService, IFrameHolder frameHolder, ITemplateService templateService) {
      _gdiService = gdiService;
      _zoomService = zoomService;
      _frameHolder = frameHolder;
      _templateService = templateService;
    }

    public void Draw (IDrawingContext graphics) {
      if (!_zoomService.HasSelection (_frameHolder.Frame.Id)) return;
      var selection = _zoomService.Selection;
      // A null Selection or any other selection type draws nothing.
      if (selection?.Type == SelectionType.Rectangle) {
        var pen = _gdiService.CreatePen (_templateService.GetSurfaceTemplate().BackgroundColor.Inverse());
        graphics.DrawRectangle (pen, selection.Rectangle);
      }
    }
  }
}
