/*
 * Computes a channel's deviation as the standard deviation of the selected bar prices, scaled by a
 * multiplier. The object's own Deviation overrides the template's. ExtendingChannelBase uses the
 * result to offset the two outer lines.
 */
namespace SolnoTix.Charts.ChartObjects.Implementations
{
	using System;
	using System.Linq;

	using IxneDor.Algo.Interfaces;

	using SolnoTix.Charts.Interfaces;
	using SolnoTix.Charts.Templates.ChartObjects;

	public abstract class DeviationChannelBase : ExtendingChannelBase
	{
		public double? Deviation { get; set; }

		public override bool HasCustomProperties => base.HasCustomProperties || this.Deviation.HasValue;

		protected override float? GetDeviationValue(IPriceBar[] bars, IXTransformationService xTransformationService, IYTransformationService yTransformationService, IExtendingChannelTemplate template)
		{
			var deviationChannelTemplate = template as IDeviationChannelTemplate;

			// Only a deviation-channel template yields a value. Any other template gives null,
			// which makes GetMinorLines return no lines.
			if (deviationChannelTemplate != null)
			{
				return this.GetDeviationValue(bars, yTransformationService, deviationChannelTemplate);
			}

			return null;
		}

		protected virtual float? GetDeviationValue(IPriceBar[] bars, IYTransformationService yTransformationService, IDeviationChannelTemplate template)
		{
			if (bars.Length == 0)
			{
				return null;
			}

			var lineSource = this.LineSource ?? template.LineSource;

			// Both passes use the same line source. Example: prices 1 and 3 give an average of 2.
			var averagePrice = (double)bars.Sum(bar => ChannelObjectBase.GetValue(bar, lineSource)) / bars.Length;
			// For that example the squared sum is (1-2)²+(3-2)² = 2.
			var squaredSum = bars.Sum(bar => Math.Pow((double)(ChannelObjectBase.GetValue(bar, lineSource) - (decimal)averagePrice), 2));

			var deviation = this.Deviation ?? template.Deviation;

			// This is the population standard deviation (divided by the count, not count-1) times
			// the multiplier. Example: sqrt(2/2) = 1, and a multiplier of 2 gives 2.
			return (float)(Math.Sqrt(squaredSum / bars.Length) * deviation);
		}
	}
}
