/*
 * A point-and-figure column: one box per Y value in points, drawn as crosses for a rising column
 * and as ellipses for a falling one. Every box is two thirds of the item width wide, and every box
 * is as tall as the gap between the first two points. When selected, the column's four outer
 * corners are marked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using IxneDor.Algo.Interfaces;

using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Services.Data;

namespace SolnoTix.Charts.Layers.Drawing.Bars {

  public class PointFigureBar : BarShape {

    private delegate DrawingPrimitive BoxFactory (float rectLeftX, int rectWidth, float point, float barHeight);

    public PointFigureBar (PointFigureDataBar bar, float barCenterX, decimal itemWidth, float[] points)
      : base (bar) {
      int rectWidth = (int)(itemWidth / 1.5m);
      float rectLeftX = barCenterX - rectWidth / 2;
      // Needs at least two points, or indexing throws; points 100 and 90 give a box height of 10.
      float barHeight = Math.Abs(points[1] - points[0]);
      var factory = bar.IsUp ? (BoxFactory)CreateUp : CreateDown;
      IsDown = !bar.IsUp;
      Primitives = points
          .Select(point => factory(rectLeftX, rectWidth, point, barHeight))
        .ToArray();
    }

    /// <summary>
    /// Each box spans from point minus barHeight to point, so each point is the box's larger-Y
    /// edge.
    /// </summary>
    private DrawingPrimitive CreateUp (float rectLeftX, int rectWidth, float point, float barHeight) =>
    new Cross(rectLeftX, point - barHeight, rectWidth, barHeight);

    private DrawingPrimitive CreateDown (float rectLeftX, int rectWidth, float point, float barHeight) =>
    new Ellipse(rectLeftX, point - barHeight, rectWidth, barHeight);

    protected override IEnumerable<PointF> GetSelectionPoints () {
      // For a rising column, the last box supplies the top corners and the first box the bottom
      // corners; a falling column swaps them.
      var down = (PointSizePrimitive)(IsDown ? Primitives.Last () : Primitives.First ());
      var up = (PointSizePrimitive)(IsDown ? Primitives.First () : Primitives.Last ());

      yield return up.Point;
      yield return new PointF(up.Point.X + up.Size.Width, up.Point.Y);
      yield return new PointF(down.Point.X, down.Point.Y + down.Size.Height);
      yield return new PointF(down.Point.X + down.Size.Width, down.Point.Y + down.Size.Height);
    }
  }
}
