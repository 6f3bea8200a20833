/*
 * Fibonacci arc object with an optional full-arc flag, a labels flag and a Scale. Scale is stored
 * relative to a base factor taken from the chart's current transforms. Get/SetAbsoluteScale
 * convert between the stored value and an absolute one. The major line joins the two anchor
 * points.
 */
namespace SolnoTix.Charts.ChartObjects.Implementations
{
	using IxneDor.Helpers;

	using SolnoTix.Charts.Alerts;
	using SolnoTix.Charts.Interfaces;
	using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
	using SolnoTix.Charts.Templates.ChartObjects;
	using SolnoTix.Charts.Templates.Interfaces;

	public class FibonacciArc : FibonacciObjectAlertHolderBase
	{
		public bool? IsFull { get; set; }

		public bool? IsLabelsVisible { get; set; }

		public decimal Scale { get; set; }

		/// <summary>
		/// Scale is not counted here; only the two flags and the base class's properties are.
		/// </summary>
		public override bool HasCustomProperties => this.IsFull.HasValue || this.IsLabelsVisible.HasValue || base.HasCustomProperties;

		public override void Accept(IChartObjectVisitor visitor)
		{
			visitor.VisitFibonacciArc(this);
		}

		public Line GetMajorLine(IXTransformationService xTransformationService, IYTransformationService yTransformationService)
		{
			return new Line(
				this.FirstPoint.ToPoint(xTransformationService, yTransformationService),
				this.SecondPoint.ToPoint(xTransformationService, yTransformationService));
		}

		public decimal GetAbsoluteScale(IXTransformationService xTransformationService, IYTransformationService yTransformationService, int priceDecimalPlaces)
		{
			// Inverse of SetAbsoluteScale. Example: with a factor of 5, a stored Scale of 10 reads
			// as 2. A zero factor makes this decimal division throw DivideByZeroException.
			return this.Scale / GetBaseFactor(xTransformationService, yTransformationService, priceDecimalPlaces);
		}

		public void SetAbsoluteScale(decimal scale, IXTransformationService xTransformationService, IYTransformationService yTransformationService, int priceDecimalPlaces)
		{
			// Example: SetAbsoluteScale(2) with a factor of 5 stores 10.
			this.Scale = scale * GetBaseFactor(xTransformationService, yTransformationService, priceDecimalPlaces);
		}

		private static decimal GetBaseFactor(IXTransformationService xTransformationService, IYTransformationService yTransformationService, int priceDecimalPlaces)
		{
			// The factor is the price span, in pips, covered by a vertical distance equal to one
			// item's effective width. That is the price difference between pixel Y 0 and Y equal
			// to that width. It changes with zoom, so read and write the scale under the same
			// transforms.
			return
				(yTransformationService.GetValueByY(0) -
				yTransformationService.GetValueByY(xTransformationService.GetEffectiveItemWidth())).ToPips(priceDecimalPlaces);
		}

		public override IAlertHolderTemplate GetAlertTemplate(IChartTemplate chartTemplate)
		{
			return chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc;
		}
	}
}
