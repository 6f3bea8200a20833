/*
 * Colours filled shapes such as candles and Renko boxes: every primitive gets both a pen and a
 * brush chosen by IsDown. Its two constructors do the same work, either from an extended
 * template's fill and border colours or from four explicit colours. Pens are created without a
 * width, unlike in the line painters.
 */
using System.Drawing;

using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates;
using SolnoTix.Charts.Templates.Interfaces.Bars;

namespace SolnoTix.Charts.Layers.Drawing.Bars.Painters {
  internal class ShapePainter : Painter {
    private readonly Brush _brushUp;
    private readonly Brush _brushDown;
    private readonly Pen _penUp;
    private readonly Pen _penDown;

    internal ShapePainter (IGdiService gdiService, IExtendedBarTemplate template)
      : base (gdiService) {
      _brushUp = gdiService.CreateBrush(template.UpColor);
      _brushDown = gdiService.CreateBrush(template.DownColor);
      _penUp = gdiService.CreatePen(template.UpBorderColor);
      _penDown = gdiService.CreatePen(template.DownBorderColor);
    }

    internal ShapePainter (IGdiService gdiService, Color upColor, Color downColor, Color upBorderColor, Color downBorderColor)
      : base (gdiService) {
      _brushUp = gdiService.CreateBrush(upColor);
      _brushDown = gdiService.CreateBrush(downColor);
      _penUp = gdiService.CreatePen(upBorderColor);
      _penDown = gdiService.CreatePen(downBorderColor);
    }

    internal override void Colorize (BarShape shape) {
      base.Colorize (shape);

      var penToUse = shape.IsDown ? _penDown : _penUp;
      var brushToUse = shape.IsDown ? _brushDown : _brushUp;

      // Lines such as candle wicks get the brush too, since the same pair is set on every
      // primitive.
      foreach (var drawing in shape.Primitives) {
        drawing.Pen = penToUse;
        drawing.Brush = brushToUse;
      }
    }
  }
}
