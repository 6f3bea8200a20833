/*
 * Base for bar shapes. It holds the data bar, the down flag and the selection state. Draw draws
 * the primitives through the base Shape and then, if the bar is selected, fills a small square
 * with SelectionBrush at each point that the subclass's GetSelectionPoints yields.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using IxneDor.Algo.Interfaces;

using SolnoTix.Charts.Drawing;

namespace SolnoTix.Charts.Layers.Drawing.Bars {
  public abstract class BarShape : Shape {

    public bool IsSelected { get; set; }
    public IDataBar Bar { get; }
    public bool IsDown { get; protected set; }
    public Brush SelectionBrush { get; set; }

    protected BarShape (IDataBar bar) {
      Bar = bar;
    }

    public override void Draw (IDrawingContext graphics) {
      base.Draw (graphics);

      if (IsSelected) {
        graphics.FillRectangles (SelectionBrush,
          GetSelectionPoints().Select(GetSelection).ToArray ());
      }
    }

    public void Colour (Pen pen, Brush brush) {
      foreach (var shape in Primitives) {
        shape.Brush = brush;
        shape.Pen = pen;
      }
    }

    /// <summary>
    /// Centres a 5x5 square on the point; (10, 20) gives a square from (8, 18) covering x 8 to 13.
    /// </summary>
    protected RectangleF GetSelection (PointF point) => new RectangleF (point.X - 2, point.Y - 2, 5, 5);

    protected abstract IEnumerable<PointF> GetSelectionPoints ();
  }
}
