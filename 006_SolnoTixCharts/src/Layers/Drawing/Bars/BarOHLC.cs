/*
 * An OHLC bar shape: a vertical high-low line, an open tick to the left and a close tick to the
 * right. The selection markers sit at the two ends of the vertical line, which is the first
 * primitive.
 */
using System.Collections.Generic;
using System.Drawing;

using IxneDor.Algo.Interfaces;

using SolnoTix.Charts.Drawing;

namespace SolnoTix.Charts.Layers.Drawing.Bars {
  public class BarOHLC : BarShape {

    public BarOHLC (float barCenterX, float highY, float lowY, float openY, float closeY, decimal itemWidth, IPriceBar bar)
      : base (bar) {
      // The cast applies before the division, so itemWidth 10.7 becomes 10 and then 3 by integer
      // division.
      var shiftX = (int)itemWidth / 3;
      IsDown = bar.Open > bar.Close;
      Primitives = new DrawingPrimitive[] {
        new Line (barCenterX, highY, barCenterX, lowY),
        new Line (barCenterX, openY, barCenterX - shiftX, openY),
        new Line (barCenterX, closeY, barCenterX + shiftX, closeY),
      };
    }

    protected override IEnumerable<PointF> GetSelectionPoints () {
      var line = (Line)Primitives[0];
      yield return line.Point1;
      yield return line.Point2;
    }
  }
}
