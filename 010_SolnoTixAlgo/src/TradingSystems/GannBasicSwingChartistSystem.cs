/*
 * Combines a HiLo activator line with swing and trend oscillators into long and short entries and
 * exits. OnInitialize creates both oscillators with default settings, the activator from Lb and
 * Mat, and constant ±0.5 series plus the close. In OnCalculate an oscillator counts as bullish
 * when it equals +1 or crosses above 0.5 on this bar (bearish: −1 or a cross below −0.5), and an
 * entry also needs the close to cross the activator. Two flags carry the signalled long or short
 * state between calls to gate exits and repeat entries. The signals then set the buy and sell
 * order flags against current position counts.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.TradingSystems
{
    /// <summary>
    /// This trading system uses the Gann HiLo Activator, Gann Swing Oscillator, and Gann Trend Oscillator
    /// indicators to generate signals for potential trading opportunities.
    /// 
    /// The signals are generated using the following logic:
    /// 
    /// Long Entry = Gann Trend Oscillator = +1 AND Gann Swing Oscillator = +1 AND the Close price crosses above the Gann HiLo Activator
    /// 
    /// Long Exit = Close price crosses below the Gann Hi/Lo Activator
    /// 
    /// Short Entry = Gann Trend Oscillator = -1 AND Gann Swing Oscillator = -1 AND the Close price crosses below the Gann HiLo Activator
    /// 
    /// Short Exit = Close price crosses above the Gann Hi/Lo Activator	
    /// </summary>
    [TradingSystem("Gann Basic \"Swing Chartist\" System", "{BED726D1-7FEB-4989-BC4B-BE4204A1A5FA}", IsOverlay = true,
        Format = "Gann Basic \"Swing Chartist\" System\r\nGann HiLo Activator (%Lb%,%Mat%) = %HiLo%\r\nGann Swing Osc. = %TD1%\r\nGann Trend Osc. = %Tdv%",
        Description = "Overview\r\n\r\n" +
            "This trading system uses the Gann HiLo Activator, Gann Swing Oscillator, and Gann Trend Oscillator indicators to generate signals for potential trading opportunities.\r\n\r\n" +
            "The signals are generated using the following logic:\r\n\r\n" +
            "Long Entry = Gann Trend Oscillator = +1 AND Gann Swing Oscillator = +1 AND the Close price crosses above the Gann HiLo Activator\r\n\r\n" +
            "Long Exit = Close price crosses below the Gann Hi/Lo Activator\r\n\r\n" +
            "Short Entry = Gann Trend Oscillator = -1 AND Gann Swing Oscillator = -1 AND the Close price crosses below the Gann HiLo Activator\r\n\r\n" +
            "Short Exit = Close price crosses above the Gann Hi/Lo Activator\t\r\n")]
    public class GannBasicSwingChartistSystem : TradableTradingSystem, INotAlwaysInTheMarket
    {
        #region Indicators and Series

        private GannHiLoActivatorIndicator _gannHiLoActivator;

        private GannSwingOscillatorIndicator _gannSwingOscillatorIndicator;

        private GannTrendOscillatorIndicator _gannTrendOscillatorIndicator;

        /// <summary>
        /// Threshold for crossing tests, so an oscillator moving from below 0.5 to above it counts
        /// as bullish even before it reads exactly 1.
        /// </summary>
        private IDataSeries _05Series;

        private IDataSeries _neg05Series;

        /// <summary>
        /// Close series; its crossings of HiLo decide every entry and exit here.
        /// </summary>
        private IDataSeries C;

        #endregion

        #region Parameters

        /// <summary>
        /// Passed as the activator's Period; default 3.
        /// </summary>
        [Parameter("Gann HiLo Lookback Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
        public int Lb { get; set; }

        [Parameter("Gann HiLo MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Mat { get; set; }

        #endregion

        #region Outputs

        /// <summary>
        /// Set at the end of each OnCalculate and read at the start of the next, so during a call
        /// they hold the previous bar's signal state.
        /// </summary>
        private bool LongTradeAlert;

        private bool ShortTradeAlert;

        /// <summary>
        /// Reads through the indicator created in OnInitialize, which must run before this is used.
        /// </summary>
        [Output("Gann HiLo Activator", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
        public IIndicatorDataSeries HiLo => _gannHiLoActivator.HiLo;

        [Output("Gann Swing Osc.", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Violet, GroupName = "Swing")]
        public IIndicatorDataSeries TD1 => _gannSwingOscillatorIndicator.Osc;

        [Output("Gann Trend Osc.", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Aqua, GroupName = "Trend")]
        public IIndicatorDataSeries Tdv => _gannTrendOscillatorIndicator.Tdv;

        /// <summary>
        /// Entries are written to this series and then read back to set OpenBuy.
        /// </summary>
        [Trigger("Long Entry Signal")]
        [Graphics(Symbol.ArrowUp, OutputColor.Teal, SymbolLocation.Below)]
        [Alert("Long entry signal detected! Gann Swing Osc. = +1, Gann Trend Osc. = +1, and Close price crossed above Gann HiLo Activator.", "others")]
        public ITriggerDataSeries LongEntrySignal { get; set; }

        [Trigger("Long Exit Signal")]
        [Graphics(Symbol.Exit, OutputColor.Teal, SymbolLocation.Above)]
        [Alert("Long exit signal detected! Close price crossed below Gann HiLo Activator.", "others")]
        public ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short Entry Signal")]
        [Graphics(Symbol.ArrowDown, OutputColor.BlueViolet, SymbolLocation.Below)]
        [Alert("Short entry signal detected! Gann Swing Osc. = -1, Gann Trend Osc. = -1, and Close price crossed below Gann HiLo Activator.", "others")]
        public ITriggerDataSeries ShortEntrySignal { get; set; }

        [Trigger("Short Exit Signal")]
        [Graphics(Symbol.Exit, OutputColor.BlueViolet, SymbolLocation.Above)]
        [Alert("Short exit signal detected! Close price crossed above Gann HiLo Activator.", "others")]
        public ITriggerDataSeries ShortExitSignal { get; set; }

        #endregion

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _05Series = CreateConstantSeries(0.5);

            _neg05Series = CreateConstantSeries(-0.5);

            C = CreateSeries(DataSeriesType.Close);

            // No configuration callback, so both oscillators run with their own default
            // parameters.
            _gannSwingOscillatorIndicator = CreateIndicator<GannSwingOscillatorIndicator>(null);

            _gannTrendOscillatorIndicator = CreateIndicator<GannTrendOscillatorIndicator>(null);

            _gannHiLoActivator = CreateIndicator<GannHiLoActivatorIndicator>(p =>
            {
                p.Period = Lb;
                p.Mat = Mat;
            });
        }

        protected override void OnCalculate(int index)
        {
            // logical parameters

            var xt1Long = TD1[index].Equal(1d).ToBool() || All.Cross(TD1, _05Series, index);

            // Same test as xt1Long applied to the trend oscillator; for example, Tdv moving from 0
            // to 1 both equals 1 and crosses 0.5.
            var xtdvLong = Tdv[index].Equal(1d).ToBool() || All.Cross(Tdv, _05Series, index);

            var crossAbove = All.Cross(C, HiLo, index);

            // All three conditions must hold on the same bar; an oscillator that reached +1 on an
            // earlier bar still passes through the equality test.
            var lcond1 = (xt1Long && xtdvLong) && crossAbove;

            // crossBelow and crossBelow1 use the same arguments; crossBelow alone decides long
            // exits and the second short entry clause.
            var crossBelow = All.Cross(HiLo, C, index);

            var xt1Short = TD1[index].Equal(-1d).ToBool() || All.Cross(_neg05Series, TD1, index);

            var xtdvShort = Tdv[index].Equal(-1d).ToBool() || All.Cross(_neg05Series, Tdv, index);

            var crossBelow1 = All.Cross(HiLo, C, index);

            var cond1 = (xt1Short && xtdvShort) && crossBelow1;

            // Computed like crossAbove; it drives the second long entry clause and short exits.
            var crossAbove1 = All.Cross(C, HiLo, index);

            // trade signals

            LongEntrySignal[index] = (!LongTradeAlert && !ShortTradeAlert && lcond1) ||
                (!LongTradeAlert && crossAbove1 && xt1Long && xtdvLong);

            // The entry above reduces to !LongTradeAlert && lcond1, since its second clause holds
            // exactly when lcond1 does. The exit fires only while the previous-bar flag shows a
            // long.
            LongExitSignal[index] = LongTradeAlert ? crossBelow : false;

            // As on the long side, the second clause equals cond1, so a short can be signalled
            // while a long is still flagged; on that bar crossBelow also sets LongExitSignal.
            ShortEntrySignal[index] = (!ShortTradeAlert && !LongTradeAlert && cond1) ||
                (!ShortTradeAlert && crossBelow && xt1Short && xtdvShort);

            ShortExitSignal[index] = ShortTradeAlert ? crossAbove1 : false;

            // Recomputed only after all four signals are written, so this bar's gating used the
            // previous bar's state.
            LongTradeAlert = All.SignalFlag(LongEntrySignal, LongExitSignal, index);

            ShortTradeAlert = All.SignalFlag(ShortEntrySignal, ShortExitSignal, index);

            // trade alerts

            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongEntrySignal[index];

            // Closing a buy needs both an open buy position and a long exit signal; position
            // counts are read fresh on each call.
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];

            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortEntrySignal[index];

            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
    }
}
