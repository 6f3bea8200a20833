namespace SolnoTix.Algo.Indicators
{
    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Interfaces;

    /// <summary>
    /// Chaos Alligator Indicator
    /// 
    /// The Chaos Alligator Indicator is discussed by Bill M. Williams, PhD in his "Trading Chaos" book(s).
    /// Calculation:
    /// - uses median price.
    /// - uses Wilder's (SMMA) smoothing
    /// - calculates the Lip based upon 5-periods. 
    /// - calculates the Teeth based upon 8-periods. 
    /// - calculates the Jaw based upon 13-periods. 
    /// - plots the Lip with a 3 bar forward horizontal shift.  
    /// - plots the Teeth with a 5 bar forward horizontal shift.  
    /// - plots the Jaw with an 8 bar forward horizontal shift.     
    /// </summary>
    [Indicator(
        "Chaos Alligator Indicator",
        "{1DDD8934-D67D-4BBC-990C-D4C14979C9A4}",
        IsOverlay = true,
        Format = @"Chaos Alligator (%PriceType%,%LipPeriod%,%TeethPeriod%,%JawPeriod%)
Lip = %Lip%, Jaw = %Jaw%, Teeth = %Teeth%",
        Description = @"Chaos Alligator Indicator

Overview

The Chaos Alligator Indicator is discussed by Bill M. Williams, PhD in his ""Trading Chaos"" book(s).

Interpretation

Bill Williams' ""Trading Chaos"" book(s) describe some basic (and advanced) concepts for trading using the Chaos Alligator Indicator as part of a larger, more inclusive Chaos-based trading methodology. 

For a full, detailed description of Bill Williams' Chaos trading methods, please refer to:

""Trading Chaos: Applying Expert Techniques to Maximize Your Profits"" by Bill M. Williams, PhD (1995)

""New Trading Dimensions: How to Profit from Chaos in Stocks, Bonds, and Commodities"" by Bill M. Williams, PhD (1998)

""Trading Chaos: Maximize Profits with Proven Technical Techniques"" by Bill M. Williams, PhD (2004)")]
    public class ChaosAlligatorIndicator : ChaosGatorIndicatorBase
    {
        /// <summary>
        /// The Alligator overrides the base's plain Lip, Teeth and Jaw properties only to attach
        /// Output attributes; all calculation stays in ChaosGatorIndicatorBase, so the shift and
        /// period rules live there.
        /// </summary>
        [Output("(Lip)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Green)]
        public override IIndicatorDataSeries Lip { get; set; }

        /// <summary>
        /// Teeth uses the base TeethPeriod (default 8) and is written TeethHorizontalShift bars
        /// (default 5) behind the bar being calculated.
        /// </summary>
        [Output("(Teeth)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public override IIndicatorDataSeries Teeth { get; set; }

        /// <summary>
        /// Jaw uses the base JawPeriod (default 13) and is written JawHorizontalShift bars (default
        /// 8) behind the bar being calculated, the largest shift of the three lines.
        /// </summary>
        [Output("(Jaw)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public override IIndicatorDataSeries Jaw { get; set; }
    }
}
