/*
 * A candlestick shape: an upper wick from high to the top of the body, a body rectangle spanning
 * open to close, and a lower wick from the body's bottom to low. The selection markers sit at the
 * wick tips.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using IxneDor.Algo.Interfaces;

using SolnoTix.Charts.Drawing;

using Rectangle = SolnoTix.Charts.Drawing.Rectangle;

namespace SolnoTix.Charts.Layers.Drawing.Bars {

  public class JapaneseCandle : BarShape {
    public JapaneseCandle (float barCenterX, float highY, float lowY, float openY, float closeY, decimal itemWidth, IPriceBar bar)
      : base (bar) {
      // Keeps a flat body visible: open and close both at 50 give height 1, so the lower wick
      // starts at 51.
      var height = Math.Max (Math.Abs (openY - closeY), 1);

      // The body is two thirds of the item width truncated, so 12 gives 8; the left edge is the
      // centre minus 4.
      var barWidth = (int)(itemWidth / 1.5m);
      var barLeftX = barCenterX - barWidth / 2;
      IsDown = bar.Open > bar.Close;
      Primitives = new DrawingPrimitive[] {
        // up
        new Line (barCenterX, highY, barCenterX, Math.Min(openY, closeY)),
        // box
        new Rectangle (new PointF (barLeftX, Math.Min(openY, closeY)), new SizeF (barWidth, (float)height)),
        // down
        new Line (barCenterX, Math.Min(openY, closeY) + (float)height, barCenterX, lowY),
      };
    }

    protected override IEnumerable<PointF> GetSelectionPoints () {
      yield return ((Line)Primitives[0]).Point1;
      yield return ((Line)Primitives[2]).Point2;
    }
  }
}
