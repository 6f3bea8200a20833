/*
 * A line-chart segment from the previous bar's close point to this bar's close point, with a small
 * circle at the previous point. The selection marker is only at this bar's end of the line.
 */
using System.Collections.Generic;
using System.Drawing;

using IxneDor.Algo.Interfaces;

using SolnoTix.Charts.Drawing;

namespace SolnoTix.Charts.Layers.Drawing.Bars {
  public class LineDot : BarShape {

    public LineDot (float prevBarCenterX, float prevCloseY, float barCenterX, float closeY, IPriceBar bar, IPriceBar prevBar)
      : base (bar) {
      IsDown = prevBar.Close < bar.Close;
      Primitives = new DrawingPrimitive[] {
        new Line(prevBarCenterX, prevCloseY, barCenterX, closeY),
        new Circle(new PointF(prevBarCenterX, prevCloseY), 1),
      };
    }

    protected override IEnumerable<PointF> GetSelectionPoints () {
      var l = (Line)Primitives[0];
      yield return l.Point2;
    }
  }
}
