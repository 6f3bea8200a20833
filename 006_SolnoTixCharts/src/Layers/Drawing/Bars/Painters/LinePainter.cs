/*
 * A pen-only painter: every primitive of a shape gets the up or down pen, built with the
 * template's line width. Brushes are left untouched, apart from the selection brush set by the
 * base class.
 */
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.Interfaces.Bars;

namespace SolnoTix.Charts.Layers.Drawing.Bars.Painters {
  internal class LinePainter : Painter {
    private readonly System.Drawing.Pen _penUp;
    private readonly System.Drawing.Pen _penDown;

    internal LinePainter (IGdiService gdiService, IBarTemplate template)
      : base (gdiService) {
      _penUp = gdiService.CreatePen (template.UpColor, template.LineWidth);
      _penDown = gdiService.CreatePen (template.DownColor, template.LineWidth);
    }

    internal override void Colorize (BarShape shape) {
      // Sets the selection brush before the line colours.
      base.Colorize (shape);

      var penToUse = shape.IsDown ? _penDown : _penUp;
      foreach (var drawing in shape.Primitives) {
        drawing.Pen = penToUse;
      } 
    }
  }
}
