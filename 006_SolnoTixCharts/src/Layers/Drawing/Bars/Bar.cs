/*
 * A plain bar shape: one vertical line at the bar centre from high to low, marked down when open
 * is above close, with selection markers at both ends of the line.
 */
using System.Collections.Generic;
using System.Drawing;

using IxneDor.Algo.Interfaces;

using SolnoTix.Charts.Drawing;

namespace SolnoTix.Charts.Layers.Drawing.Bars {
  public class Bar : BarShape {

    public Bar (float barCenterX, float highY, float lowY, IPriceBar bar)
      : base (bar) {
      IsDown = bar.Open > bar.Close;
      Primitives = new DrawingPrimitive[] {
        new Line (barCenterX, highY, barCenterX, lowY),
      };
    }

    protected override IEnumerable<PointF> GetSelectionPoints () {
      var line = (Line)Primitives[0];
      yield return line.Point1;
      yield return line.Point2;
    }
  }
}
