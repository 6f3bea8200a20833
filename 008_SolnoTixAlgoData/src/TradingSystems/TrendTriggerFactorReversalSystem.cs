/*
 * Trades reversals of the Trend Trigger Factor against fixed overbought and oversold levels.
 * OnInitialize creates the TTF indicator from periods and turns the two level parameters into
 * constant series. OnCalculate first computes level crossings and combines them into raw exit
 * conditions. It then gates entries and exits with the LongTradeAlert and ShortTradeAlert fields
 * left by the previous bar, refreshes those fields, and sets the open/close triggers from
 * Trading's position counts.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Data.Indicators;
using IxneDor.Algo;
using SolnoTix.Algo.Interfaces;
using IxneDor.Algo.Interfaces;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Trend Trigger Factor (TTF) Reversal System",
        "{DF1108B3-EB55-45F9-B305-12A7B2D9351F}",
        Format = "Trend Trigger Factor (TTF) Reversal System\nTTF (%periods%) = %TTF%, TTF OB/OS Levels = %TTFOBL% / %TTFOSL%",
        IsOverlay = false,
        Description = @"
Overview

This trading system uses the Trend Trigger Factor (TTF) to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = TTF crosses above its OverSold Level

Long Exit = TTF crosses below its OverBought Level OR TTF crosses below its OverSold Level

Short Entry = TTF crosses below its OverBought Level

Short Exit = TTF crosses above its OverSold Level OR TTF crosses above its OverBought Level

")]
    
    public class TrendTriggerFactorReversalSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        private TrendTriggerFactorIndicator _indicator;
        /// <summary>
        /// Carries between OnCalculate calls whether the signal logic considers a long open; the
        /// short flag below does the same for shorts.
        /// </summary>
        bool LongTradeAlert = false;
        bool ShortTradeAlert = false;

        [Parameter("TTF Periods", DefaultValue = 15, MinValue = 1, MaxValue = 9999)]
        public int periods { get; set; }

		/// <summary>
		/// Default 100, range 0 to 9999; the oversold level below defaults to -100 with range -9999
		/// to 0.
		/// </summary>
		[Parameter("TTF OverBought Level", DefaultValue = 100, MinValue = 0, MaxValue = 9999)]
		public int TTFOBL { get; set; }

		[Parameter("TTF OverSold Level", DefaultValue = -100, MinValue = -9999, MaxValue = 0)]
		public int TTFOSL { get; set; }


		[Output("TTF ", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries TTF
        {
            get { return _indicator.Ttf; }
        }

		/// <summary>
		/// Built once from TTFOBL in OnInitialize, so the drawn level and the crossing tests use
		/// the value in effect at initialization.
		/// </summary>
		[Output("TTF OB Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
		public IDataSeries TTFOBLevel { get; private set; }

		[Output("TTF OS Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
		public IDataSeries TTFOSLevel { get; private set; }



		[Trigger("Long Exit Signal")]
		[Alert("Long exit signal detected!", "others")]
		public virtual ITriggerDataSeries LongExitSignal { get; set; }

		[Trigger("Short exit Signal")]
		[Alert("Short exit signal detected!", "others")]
		public virtual ITriggerDataSeries ShortExitSignal { get; set; }


		protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<TrendTriggerFactorIndicator>(i =>
            {
                i.Periods = periods;
            });

            TTFOBLevel = CreateConstantSeries(TTFOBL);
            TTFOSLevel = CreateConstantSeries(TTFOSL);
        }

        protected override void OnCalculate(int index)
        {
			// Direction follows argument order: with TTF first, TTF rises through the level; with
			// the level first, TTF falls through it.
			bool TTF_Cross_Long_Level 	= All.Cross(TTF, TTFOSLevel, index);
			bool OSL_Cross_TTF 			= All.Cross(TTFOSLevel, TTF, index);
			bool TTF_cross_OBL 			= All.Cross(TTFOBLevel, TTF, index);

			// A long ends when TTF falls through either level. With the defaults, TTF moving from
			// 110 to 95 falls through 100 and ends a long.
			bool LongExitSignal_TTF = OSL_Cross_TTF || TTF_cross_OBL;

			// A short entry is TTF falling through the overbought level, the same crossing as
			// TTF_cross_OBL. A bar that ends a long this way can therefore also start a short.
			bool OBL_Cross_TTF 			= All.Cross(TTFOBLevel, TTF, index);
			bool TTF_Cross_Short_Level  = All.Cross(TTF, TTFOSLevel, index);
			bool TTF_cross_Upper_Level  = All.Cross(TTF, TTFOBLevel, index);

			// A short ends when TTF rises through either level; for example, going from -110 to
			// -90 with the defaults crosses -100.
			bool ShortExit_Signal = TTF_cross_Upper_Level || TTF_Cross_Short_Level;

			// A long is allowed when nothing is flagged, or when a short is flagged and this bar
			// meets the raw short exit, so a reversal happens within one bar.
			LongSignal[index] = 
				(TTF_Cross_Long_Level && !LongTradeAlert && !ShortTradeAlert) ||
				(TTF_Cross_Long_Level && !LongTradeAlert && ShortExit_Signal);

			// The raw exit counts only while the long flag from the previous bar is set.
			LongExitSignal[index] = LongExitSignal_TTF && LongTradeAlert;

			ShortSignal[index] =
				(OBL_Cross_TTF && !ShortTradeAlert && !LongTradeAlert) ||
					(!ShortTradeAlert && LongExitSignal_TTF && OBL_Cross_TTF);

			ShortExitSignal[index] = ShortExit_Signal && ShortTradeAlert;


			// Flags are recomputed after this bar's signal series are written, so the next bar is
			// gated by them.
			LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
            ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);

            // Opening needs zero positions on that side; closing needs at least one.
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];

            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
    }
}
