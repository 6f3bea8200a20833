/*
 * The base painter and factory for bar colouring. CreatePainter maps a chart type to a painter
 * built from that type's template and throws ArgumentOutOfRangeException for unlisted types. The
 * constructor makes one silver selection brush, which Colorize gives to each shape; subclasses
 * call base.Colorize and then set pens and brushes.
 */
using System;
using System.Drawing;

using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates;
using SolnoTix.Charts.Templates.Interfaces.Bars;

namespace SolnoTix.Charts.Layers.Drawing.Bars.Painters {

  internal abstract class Painter {

    internal static readonly Color SelectionColor = Color.Silver;

    /// <summary>
    /// One brush per painter, shared by every shape that painter colours.
    /// </summary>
    private readonly Brush _selectionBrush;

    internal static Painter CreatePainter (IBarTypesTemplates templates, IGdiService gdiService, ChartType type) {
      switch (type) {
        case ChartType.JapaneseCandlesticksFilled:
          return new ShapePainter (gdiService, templates.JapaneseCandlestickFilled);
        case ChartType.JapaneseCandlesticksHollow:
          // Hollow candles fill the up body with transparent and the down body with DownColor; the
          // arguments run up fill, down fill, up border, down border.
          return new ShapePainter (gdiService, Color.Transparent, templates.JapaneseCandlestickHollow.DownColor,
            templates.JapaneseCandlestickHollow.UpColor, templates.JapaneseCandlestickHollow.DownColor);
        case ChartType.HeikinAshiCandlesticks:
          return new ShapePainter (gdiService, templates.HeikinAshiCandlestick);
        case ChartType.BarsOHLC:
          return new LinePainter (gdiService, templates.OhlcBar);
        case ChartType.Bars:
          return new LinePainter (gdiService, templates.Bar);
        case ChartType.Lines:
          return new LinePainter (gdiService, templates.Line);
        case ChartType.LineDot:
          return new LineDotPainter (gdiService, templates.LineDot);
        case ChartType.PointFigures:
          return new LinePainter (gdiService, templates.PointFigure);
        case ChartType.Renko:
          // If the Renko template does not implement IExtendedBarTemplate, this cast throws
          // InvalidCastException when the painter is created.
          return new ShapePainter (gdiService, (IExtendedBarTemplate)templates.Renko);
        default:
          throw new ArgumentOutOfRangeException (nameof (type));
      }
    }

    internal Painter (IGdiService gdiService) {
      _selectionBrush = gdiService.CreateBrush (SelectionColor);
    }

    internal virtual void Colorize (BarShape shape) {
      shape.SelectionBrush = _selectionBrush;
    }
  }
}
