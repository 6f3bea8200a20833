/*
 * Fibonacci expansion with a third anchor point. The minor level lines are horizontal and sit
 * relative to that third point, scaled by the height of the line from the first to the second
 * point. The auxiliary line joins the second and third points.
 */
namespace SolnoTix.Charts.ChartObjects.Implementations
{
	using System;
	using System.Xml.Serialization;

	using SolnoTix.Charts.Interfaces;
	using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
	using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
	using SolnoTix.Charts.Templates.ChartObjects;
	using SolnoTix.Charts.Templates.Interfaces;
	using SolnoTix.Charts.Templates.Interfaces.ChartObjects;

	public class FibonacciExpansion : FibonacciHorizontalLinearObjectBase
	{
		/// <summary>
		/// Not serialized; every constructor rebuilds it, so it exists after deserialization too.
		/// </summary>
		[XmlIgnore]
		public IChartObjectPart ThirdPointPart { get; private set; }

		public ChartPoint ThirdPoint { get; set; }

		/// <summary>
		/// Chains with DateTime.MinValue and -1 for all three points.
		/// </summary>
		public FibonacciExpansion()
			: this(DateTime.MinValue, -1, DateTime.MinValue, -1, DateTime.MinValue, -1)
		{
		}

		public FibonacciExpansion(DateTime firstDate, decimal firstValue, DateTime secondDate, decimal secondValue, DateTime thirdDate, decimal thirdValue)
			: base(firstDate, firstValue, secondDate, secondValue)
		{
			this.ThirdPointPart = new ChartObjectPart(this, false);
			this.ThirdPoint = new ChartPoint
			{
				Date = thirdDate,
				Value = thirdValue
			};
		}

		public override void Accept(IChartObjectVisitor visitor)
		{
			visitor.VisitFibonacciExpansion(this);
		}

		public Line GetAuxiliaryLine(IXTransformationService xTransformationService, IYTransformationService yTransformationService)
		{
			return new Line(
				this.SecondPoint.ToPoint(xTransformationService, yTransformationService),
				this.ThirdPoint.ToPoint(xTransformationService, yTransformationService));
		}

		public override Line GetMinorLine(int number, IXTransformationService xTransformationService, IYTransformationService yTransformationService, IFibonacciObjectTemplate template)
		{
			var originalMajorLine = this.GetMajorLine(xTransformationService, yTransformationService);
			var thirdPoint = this.ThirdPoint.ToPoint(xTransformationService, yTransformationService);

			// Level values are percents, with the object's own value overriding the template's.
			// Example: 61.8 gives a factor of 0.618.
			var factor = (float)(this.MinorLines[number].Value ?? template.MinorLines[number].Value) / 100;
			// Example: a third point at Y 200 and a major-line Dy of -100 with a factor of 0.5
			// give Y 150.
			var positionY = thirdPoint.Y + originalMajorLine.Dy * factor;

			// The level runs horizontally from the major line's first X to the third point's X.
			return new Line(originalMajorLine.X1, positionY, thirdPoint.X, positionY);
		}

		public override IAlertHolderTemplate GetAlertTemplate(IChartTemplate chartTemplate)
		{
			return chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion;
		}
	}
}
