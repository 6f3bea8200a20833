/*
 * Builds a channel's two outer lines, each a copy of its base line shifted up and down in price by
 * a deviation that a subclass computes. GetMinorLines takes the base line, collects the bars
 * between its X ends and asks the abstract GetDeviationValue for the offset. It then moves each
 * end by that amount in price and extends both lines to the drawing area. The object's Extending
 * setting overrides the template's.
 */
namespace SolnoTix.Charts.ChartObjects.Implementations
{
	using IxneDor.Algo.Interfaces;

	using SolnoTix.Charts.Alerts;
	using SolnoTix.Charts.Interfaces;
	using SolnoTix.Charts.ChartObjects.Implementations.Enums;
	using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
	using SolnoTix.Charts.Templates.ChartObjects;
	using SolnoTix.Charts.Templates.Interfaces;

	using Line = SolnoTix.Charts.ChartObjects.Visitors.Helpers.Line;

	public abstract class ExtendingChannelBase : ChannelObjectBase, IAlertHolder
	{
		public LineExtendings? Extending { get; set; }

		public AlertInfo Alert { get; set; }

		public abstract IAlertHolderTemplate GetAlertTemplate(IChartTemplate chartTemplate);

		protected abstract float? GetDeviationValue(IPriceBar[] bars, IXTransformationService xTransformationService, IYTransformationService yTransformationService, IExtendingChannelTemplate template);

		protected ExtendingChannelBase()
		{
			// Every channel starts with a default AlertInfo, so Alert is not null after
			// construction.
			this.Alert = new AlertInfo();
		}

		public Line[] GetMinorLines(IXTransformationService xTransformationService, IYTransformationService yTransformationService, IBarService barService,
			ISizeService sizeService, IExtendingChannelTemplate template)
		{
			var baseLine = this.GetLine(xTransformationService, yTransformationService, barService, sizeService, template.LineSource);
			// The bars come from the base line's X span, so the deviation reflects only what lies
			// under the channel.
			var bars = this.GetBars(baseLine.X1, baseLine.X2, xTransformationService, barService);

			var deviation = this.GetDeviationValue(bars, xTransformationService, yTransformationService, template);

			if (deviation.HasValue)
			{
				return this.GetMinorLines(baseLine, sizeService, template, deviation.Value, yTransformationService);
			}

			// With no deviation there are no outer lines, and callers get an empty array rather
			// than null.
			return new Line[0];
		}

		public override bool HasCustomProperties => base.HasCustomProperties || this.Extending.HasValue;

		private Line[] GetMinorLines(Line baseLine, ISizeService sizeService, IExtendingChannelTemplate template,
			float deviation, IYTransformationService yTransformationService)
		{
			// Pixel Ys are turned back into prices so that the offset is applied in price units.
			// Converting back then keeps each line true to the price scale.
			var firstLineYValue = yTransformationService.GetValueByY((decimal)baseLine.Y1);
			var secondLineYValue = yTransformationService.GetValueByY((decimal)baseLine.Y2);

			// This line takes price minus deviation at both ends. Example: end prices 1.20 and
			// 1.30 with a deviation of 0.05 give 1.15 and 1.25.
			var upperLine = new Line(
				baseLine.X1,
				(float)yTransformationService.GetYByValue(firstLineYValue - (decimal)deviation),
				baseLine.X2,
				(float)yTransformationService.GetYByValue(secondLineYValue - (decimal)deviation));

			// This line takes price plus deviation, giving 1.25 and 1.35 in the same example.
			var lowerLine = new Line(
				baseLine.X1,
				(float)yTransformationService.GetYByValue(firstLineYValue + (decimal)deviation),
				baseLine.X2,
				(float)yTransformationService.GetYByValue(secondLineYValue + (decimal)deviation));

			var width = sizeService.GetWidth();
			var height = sizeService.GetHeight();
			var lineExtendings = this.Extending ?? template.Extending;

			// Both lines get the same extending mode and the same width and height bounds.
			LineExtension.Extend(
				upperLine,
				lineExtendings,
				width,
				height);

			LineExtension.Extend(
				lowerLine,
				lineExtendings,
				width,
				height);

			return
				new[]
				{
					upperLine,
					lowerLine
				};
		}
	}
}
