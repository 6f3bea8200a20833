/*
 * Fibonacci retracement that draws each level as a horizontal line across the anchors' full X
 * span. The line's height is interpolated between the two anchor Ys.
 */
namespace SolnoTix.Charts.ChartObjects.Implementations
{
	using System;

	using SolnoTix.Charts.Interfaces;

	using Line = SolnoTix.Charts.ChartObjects.Visitors.Helpers.Line;

	using SolnoTix.Charts.Templates.ChartObjects;
	using Templates.Interfaces;
	using Templates.Interfaces.ChartObjects;

	public class FibonacciRetracement : FibonacciHorizontalLinearObjectBase
	{
		public override void Accept(IChartObjectVisitor visitor)
		{
			visitor.VisitFibonacciRetracement(this);
		}

		public override Line GetMinorLine(int number, IXTransformationService xTransformationService, IYTransformationService yTransformationService, IFibonacciObjectTemplate template)
		{
			var factor = (this.MinorLines[number].Value ?? template.MinorLines[number].Value) / 100;
			var majorLine = this.GetMajorLine(xTransformationService, yTransformationService);

			// The factor is measured from Point2 toward Point1. Example: Y1 100, Y2 300 and a
			// factor of 0.618 give 300-200·0.618 = 176.4; 0% sits at Point2 and 100% at Point1.
			var newY = majorLine.Point2.Y - (majorLine.Point2.Y - majorLine.Point1.Y) * (float)factor;
			// Min and Max make the span independent of the drawing direction.
			var newX1 = Math.Min(majorLine.Point1.X, majorLine.Point2.X);
			var newX2 = Math.Max(majorLine.Point1.X, majorLine.Point2.X);

			majorLine.Point1 = new System.Drawing.PointF(newX1, newY);
			majorLine.Point2 = new System.Drawing.PointF(newX2, newY);

			return majorLine;
		}

		public override IAlertHolderTemplate GetAlertTemplate(IChartTemplate chartTemplate)
		{
			return chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement;
		}
	}
}
