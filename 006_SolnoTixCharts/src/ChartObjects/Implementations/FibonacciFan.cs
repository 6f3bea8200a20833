/*
 * Fibonacci fan whose rays start at the major line's left end and end at its right X. Each ray's
 * height there is pulled toward the left end's Y by the level's percent. Flags control line
 * extension and labels.
 */
namespace SolnoTix.Charts.ChartObjects.Implementations
{
	using System;
	using System.Drawing;

	using SolnoTix.Charts.Interfaces;

	using Line = SolnoTix.Charts.ChartObjects.Visitors.Helpers.Line;

	using SolnoTix.Charts.Templates.ChartObjects;
	using SolnoTix.Charts.Templates.Interfaces;
	using SolnoTix.Charts.Templates.Interfaces.ChartObjects;

	public class FibonacciFan : FibonacciLinearObjectBase
	{
		public bool? IsExtendLines { get; set; }

		public bool? IsLabelsVisible { get; set; }

		public override bool HasCustomProperties => this.IsExtendLines.HasValue || this.IsLabelsVisible.HasValue || base.HasCustomProperties;

		public override void Accept(IChartObjectVisitor visitor)
		{
			visitor.VisitFibonacciFan(this);
		}

		public override Line GetMinorLine(int number, IXTransformationService xTransformationService, IYTransformationService yTransformationService, IFibonacciObjectTemplate template)
		{
			// Percent from the object or the template. Example: 38.2 gives 0.382.
			var factor = (this.MinorLines[number].Value ?? template.MinorLines[number].Value) / 100;
			var majorLine = this.GetMajorLine(xTransformationService, yTransformationService);

			// Ends are ordered by X, so the fan always opens from the left point. With equal Xs,
			// Point2 counts as the left one.
			var newY1 = majorLine.Point1.X < majorLine.Point2.X ? majorLine.Point1.Y : majorLine.Point2.Y;
			var rightY = majorLine.Point1.X < majorLine.Point2.X ? majorLine.Point2.Y : majorLine.Point1.Y;
			// Example: left Y 100, right Y 300 and a factor of 0.382 give 300-200·0.382 = 223.6. A
			// factor of 0 reproduces the major line; 100% gives a flat ray.
			var newY2 = rightY - (rightY - newY1) * (float)factor;
			var newX1 = Math.Min(majorLine.Point1.X, majorLine.Point2.X);
			var newX2 = Math.Max(majorLine.Point1.X, majorLine.Point2.X);

			// GetMajorLine builds a new Line on each call, so overwriting its points leaves the
			// stored anchors unchanged.
			majorLine.Point1 = new PointF(newX1, newY1);
			majorLine.Point2 = new PointF(newX2, newY2);

			return majorLine;
		}

		public override IAlertHolderTemplate GetAlertTemplate(IChartTemplate chartTemplate)
		{
			return chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan;
		}
	}
}
