/*
 * Colours LineDot shapes. The line gets the up or down pen by IsDown, and the circle gets the dot
 * brush with a size one more than the line width. It depends on primitive 0 being the line and
 * primitive 1 being a Circle; any other layout throws on the cast.
 */
using System.Drawing;

using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates;
using SolnoTix.Charts.Templates.Interfaces.Bars;

namespace SolnoTix.Charts.Layers.Drawing.Bars.Painters {
  internal class LineDotPainter : Painter {
    private readonly Pen _penUp;
    private readonly Pen _penDown;
    private readonly Brush _brushDot;

    public LineDotPainter (IGdiService gdiService, ILineDotTemplate template)
      : base (gdiService) {
      _penUp = gdiService.CreatePen (template.UpColor, template.LineWidth);
      _penDown = gdiService.CreatePen (template.DownColor, template.LineWidth);
      _brushDot = gdiService.CreateBrush (template.DotColor);
    }

    internal override void Colorize (BarShape shape) {
      base.Colorize (shape);
      var penToUse = shape.IsDown ? _penDown : _penUp;
      shape.Primitives[0].Pen = penToUse;
      var c = (SolnoTix.Charts.Drawing.Circle)shape.Primitives[1];
      c.Brush = _brushDot;
      // The size comes from the up pen's width; a line width of 2 gives a circle of size 3.
      c.Size = _penUp.Width + 1;
    }
  }
}
