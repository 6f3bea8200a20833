/*
 * Declares the Alligator overlay. It derives from ChaosGatorIndicatorBase and adds no methods of
 * its own; it only overrides the Lip, Teeth and Jaw series properties so each carries an output
 * attribute with its display name and color. IsOverlay is true, so the three lines are drawn on
 * the price chart.
 */
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Data;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.Indicators
{
	[IndicatorAttribute("Chaos Alligator Indicator", "{1DDD8934-D67D-4BBC-990C-D4C14979C9A4}", Format = "Chaos Alligator (%PriceType%,%LipPeriod%,%TeethPeriod%,%JawPeriod%)\nLip = %Lip%, Jaw = %Jaw%, Teeth = %Teeth%", IsOverlay = true, Description = "Chaos Alligator Indicator\n\nOverview\n\nThe Chaos Alligator Indicator is discussed by Bill M. Williams, PhD in his \"Trading Chaos\" book(s).\n\nInterpretation\n\nBill Williams' \"Trading Chaos\" book(s) describe some basic (and advanced) concepts for trading using the Chaos Alligator Indicator as part of a larger, more inclusive Chaos-based trading methodology. \n\nFor a full, detailed description of Bill Williams' Chaos trading methods, please refer to:\n\n\"Trading Chaos: Applying Expert Techniques to Maximize Your Profits\" by Bill M. Williams, PhD (1995)\n\n\"New Trading Dimensions: How to Profit from Chaos in Stocks, Bonds, and Commodities\" by Bill M. Williams, PhD (1998)\n\n\"Trading Chaos: Maximize Profits with Proven Technical Techniques\" by Bill M. Williams, PhD (2004)")]
	public class ChaosAlligatorIndicator : ChaosGatorIndicatorBase
	{
		/// <summary>
		/// Green lip line; the override exists only to attach the output attribute.
		/// </summary>
		[OutputAttribute("(Lip)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Green)]
		public override IIndicatorDataSeries Lip
		{
			get;
			set;
		}
		/// <summary>
		/// Red teeth line, drawn one unit thick like the other two.
		/// </summary>
		[OutputAttribute("(Teeth)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
		public override IIndicatorDataSeries Teeth
		{
			get;
			set;
		}
		/// <summary>
		/// Blue jaw line; the Format string shows the Lip, Jaw and Teeth values, in that order.
		/// </summary>
		[OutputAttribute("(Jaw)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
		public override IIndicatorDataSeries Jaw
		{
			get;
			set;
		}
	}
}
