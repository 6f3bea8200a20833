/*
 * A Renko brick: one rectangle starting at lowY, highY minus lowY tall, and two thirds of the item
 * width wide. It is marked down when the data bar is not up, and its four corners serve as
 * selection points.
 */
using System.Collections.Generic;
using System.Drawing;

using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Services.Data;

using Rectangle = SolnoTix.Charts.Drawing.Rectangle;

namespace SolnoTix.Charts.Layers.Drawing.Bars {
  public class RenkoBar : BarShape {

    public RenkoBar (float barCenterX, float highY, float lowY, decimal itemWidth, RenkoDataBar bar)
      : base (bar) {
      var height = highY - lowY;
      // Width is truncated to an int; itemWidth 9 gives 6, so the left edge is the centre minus 3.
      var barWidth = (int)(itemWidth / 1.5m);
      var barLeftX = barCenterX - barWidth / 2;
      Primitives = new DrawingPrimitive[] {
        new Rectangle (new PointF (barLeftX, lowY), new SizeF (barWidth, height)),
      };
      IsDown = !bar.IsUp;
    }
    protected override IEnumerable<PointF> GetSelectionPoints () {
      var rect = (Rectangle)Primitives[0];
      yield return rect.Point;
      yield return new PointF (rect.Point.X + rect.Size.Width, rect.Point.Y);
      yield return new PointF (rect.Point.X , rect.Point.Y + rect.Size.Height);
      yield return new PointF (rect.Point.X + rect.Size.Width, rect.Point.Y + rect.Size.Height);
    }
  }
}
