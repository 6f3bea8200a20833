/*
 * Fibonacci time extension: vertical lines whose X positions extend past the second anchor. The
 * major line is pinned to mid-height, and the auxiliary line is a full-height vertical at the
 * first anchor. Level percents come from the object or, failing that, from the template service.
 */
namespace SolnoTix.Charts.ChartObjects.Implementations
{
	using System.Drawing;

	using SolnoTix.Charts.Interfaces;
	using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
	using SolnoTix.Charts.Templates.ChartObjects;

	public class FibonacciTimeExtension : FibonacciObjectBase
	{
		public bool? IsLabelsVisible { get; set; }

		public override bool HasCustomProperties => this.IsLabelsVisible.HasValue || base.HasCustomProperties;

		public override void Accept(IChartObjectVisitor visitor)
		{
			visitor.VisitFibonacciTimeExtension(this);
		}

		/// <summary>
		/// This method has a side effect. It rewrites both stored anchors to mid-height, so their
		/// stored values follow the current size and Y transform.
		/// </summary>
		public Line GetMajorLine(IXTransformationService xTransformationService, IYTransformationService yTransformationService,
			ISizeService sizeService)
		{
			var point1 = this.FirstPoint.ToPoint(xTransformationService, yTransformationService);
			var point2 = this.SecondPoint.ToPoint(xTransformationService, yTransformationService);

			var yValue = sizeService.GetHeight() / 2f;

			point1.Y = yValue;
			point2.Y = yValue;

			// Writing back keeps the stored points consistent with the flattened line that is
			// returned.
			this.FirstPoint.FromPointF(point1, xTransformationService, yTransformationService);
			this.SecondPoint.FromPointF(point2, xTransformationService, yTransformationService);

			return new Line(point1, point2);
		}

		public Line GetAuxiliaryLine(IXTransformationService xTransformationService, IYTransformationService yTransformationService, ISizeService sizeService)
		{
			var firstPoint = this.FirstPoint.ToPoint(xTransformationService, yTransformationService);

			// The line runs from the bottom (Y equal to height) to the top (Y 0).
			return new Line(
				new PointF(firstPoint.X, sizeService.GetHeight()),
				new PointF(firstPoint.X, 0));
		}

		public Line GetMinorLine(int number, IXTransformationService xTransformationService, IYTransformationService yTransformationService, ISizeService sizeService,
			ITemplateService templateService)
		{
			// The template comes from the service, not from a parameter as in the linear objects.
			var template = templateService.GetChartObjectTemplates().FibonacciObjects.FibonacciTimeExtension;
			var factor = (this.MinorLines[number].Value ?? template.MinorLines[number].Value) / 100;
			// This also rewrites the anchors, through GetMajorLine.
			var line = this.GetMajorLine(xTransformationService, yTransformationService, sizeService);

			// Example: X1 100, X2 150 and a factor of 1.618 give 150+50·1.618 = 230.9.
			var newX = line.Point2.X + (line.Point2.X - line.Point1.X) * factor;

			line.Point1 = new PointF((float)newX, sizeService.GetHeight());
			line.Point2 = new PointF((float)newX, 0);

			return line;
		}
	}
}
