/*
 * Groups primitives. Drawing draws each one in array order, and the group answers true to a hit
 * test when any member does. The parameterless constructor leaves Primitives unset for a derived
 * class to fill.
 */
using System.Linq;
using System.Windows;

namespace SolnoTix.Charts.Drawing
{
	public class Shape : DrawingPrimitive
	{
		public DrawingPrimitive[] Primitives { get; protected set; }

		public Shape(params DrawingPrimitive[] primitives)
		{
			Primitives = primitives;
		}
		
        public Shape()
		{
		}

		public override void Draw(IDrawingContext graphics)
		{
			foreach (var primitive in Primitives)
			{
				primitive.Draw(graphics);
			}
		}

		public override bool InBound(Point point)
		{
			return Primitives.Any(e => e.InBound(point));
		}

		public override bool InHorizontalRange(Point point, bool considerOffset = true)
		{
			return Primitives.Any(e => e.InHorizontalRange(point, considerOffset));
		}
	}
}
