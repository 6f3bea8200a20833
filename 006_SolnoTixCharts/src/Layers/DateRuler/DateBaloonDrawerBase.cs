/*
 * Draws a date label balloon: a filled, bordered box at a fixed top margin, with the text centred
 * on a given X. Each call creates its font, brushes and pen from the template passed in.
 */
using System.Drawing;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Layers.DateRuler {
  public class DateBaloonDrawerBase {
    private const int RectPadding = 3;
    private const int TopMargin = 3;

    private readonly IGdiService _gdiService;

    protected DateBaloonDrawerBase (IGdiService gdiService) {
      _gdiService = gdiService;
    }

    protected void DrawLabel (IDrawingContext graphics, Templates.Interfaces.IBalloonTemplate template, int centerX,
      string text) {
      var font = _gdiService.CreateFont (template.Font);
      var rectBrush = _gdiService.CreateBrush (template.LabelColor);
      var fontBrush = _gdiService.CreateBrush (template.Font);
      var rectPen = _gdiService.CreatePen (template.BorderColor);

      var textBounds = graphics.MeasureString (text, font);
      // For example, text 40 wide at centerX 100 gives rectX 80, a box from 77 that is 46 wide,
      // and text drawn at x 80, y 6 (TopMargin plus RectPadding).
      float rectX = centerX - textBounds.Width / 2;
      var rectXstart = rectX - RectPadding;
      var rectWidth = textBounds.Width + RectPadding * 2;
      var rectHeight = textBounds.Height + RectPadding * 2;

      graphics.FillRectangle (rectBrush, rectXstart , TopMargin, rectWidth, rectHeight);
      graphics.DrawRectangle (rectPen, rectXstart, TopMargin, rectWidth, rectHeight);
      graphics.DrawString (text, font, fontBrush, rectX, TopMargin + RectPadding, false);
    }
  }
}
