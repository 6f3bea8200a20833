/*
 * Turns the Laguerre RSI into reversal entries, exits and order flags. OnInitialize builds the
 * indicator from Price and DampingFactor and turns the overbought, oversold and a fixed 50 level
 * into constant series. OnCalculate then, bar by bar, marks the zones, tests LRSI crossings
 * against those levels and derives the entry and exit signals. Two private flags carry the long or
 * short signal state from one OnCalculate call to the next, so the signals at a bar depend on
 * earlier bars. Buy and sell orders are flagged only when the current position counts allow it.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    /// <summary>
    /// This trading system uses Ehlers Laguerre Relative Strength Index indicator to 
    /// generate signals for potential trading opportunities.
    /// 
    /// The signals are generated using the following logic:
    /// 
    /// Long Entry = Laguerre RSI crosses above its OverSold Level
    /// 
    /// Long Exit = Laguerre RSI crosses below its OverBought Level, its Mid Level, or its OverSold Level
    /// 
    /// Short Entry = Laguerre RSI crosses below its OverBought Level
    /// 
    /// Short Exit = Laguerre RSI crosses above its OverSold Level, its Mid Level, or its OverBought Level
    /// 
    /// </summary>
    [TradingSystem("Ehlers Laguerre Relative Strength Index Reversal System", "{69EFA571-573D-4968-820C-E3C11AC39FCB}",
        Format = "Ehlers Laguerre Relative Strength Index Reversal System\r\nLRSI (%Price%,%DampingFactor%) = %LRSI%, LRSI OB/OS Levels = %LRSIOBL% / %LRSIOSL%",
        IsOverlay = false,
        Description = "\r\nOverview\r\n\r\n" +
            "This trading system uses Ehlers Laguerre Relative Strength Index indicator to generate signals for potential trading opportunities.\r\n\r\n" +
            "The signals are generated using the following logic:\r\n\r\n" +
            "Long Entry = Laguerre RSI crosses above its OverSold Level\r\n\r\n" +
            "Long Exit = Laguerre RSI crosses below its OverBought Level, its Mid Level, or its OverSold Level\r\n\r\n" +
            "Short Entry = Laguerre RSI crosses below its OverBought Level\r\n\r\n" +
            "Short Exit = Laguerre RSI crosses above its OverSold Level, its Mid Level, or its OverBought Level\r\n\r\n")]
    public class EhlersLaguerreRelativeStrengthIndexReversalSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        #region Indicator

        /// <summary>
        /// Created in OnInitialize, and LRSI reads through it, so outputs and OnCalculate need
        /// OnInitialize to have run first.
        /// </summary>
        private EhlersLaguerreRelativeStrengthIndexIndicator _indicator;

        #endregion

        #region Parameters

        [Parameter("Laguerre RSI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        /// <summary>
        /// The default is the lowest allowed value, 0.5, and it is passed unchanged to the
        /// indicator.
        /// </summary>
        [Parameter("Laguerre RSI Damping Factor", ParameterType.Double,
            DefaultValue = 0.5, MinValue = 0.5, MaxValue = 0.85)]
        public double DampingFactor { get; set; }

        /// <summary>
        /// Integer level on the indicator scale; with the defaults 80 and 20 the mid line at 50
        /// lies between them, though the ranges also allow both levels to be 50.
        /// </summary>
        [Parameter("Laguerre RSI OverBought Level", ParameterType.Integer, DefaultValue = 80, MinValue = 50, MaxValue = 100)]
        public int LRSIOBL { get; set; }

        [Parameter("Laguerre RSI OverSold Level", ParameterType.Integer, DefaultValue = 20, MinValue = 0, MaxValue = 50)]
        public int LRSIOSL { get; set; }

        #endregion

        #region Output

        [Output("LRSI", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries LRSI => _indicator.Lrsi;

        [Output("Laguerre RSI OB Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries LRSIOBLevel { get; private set; }

        /// <summary>
        /// Fixed at 50 in OnInitialize and independent of the two level parameters.
        /// </summary>
        [Output("Laguerre RSI Mid Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Grey)]
        public IDataSeries LRSIMidLevel { get; private set; }

        [Output("Laguerre RSI OS Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries LRSIOSLevel { get; private set; }

        /// <summary>
        /// True on each bar where LRSI is at or above the OB level; the test is inclusive, so LRSI
        /// of exactly 80 with the default level counts.
        /// </summary>
        [Trigger("Laguerre RSI OB Zone")]
        [Trend(Symbol.ArrowUp, OutputColor.Red, SymbolColor = OutputColor.Red)]
        public ITriggerDataSeries LRSIOBZone { get; set; }

        [Trigger("Laguerre RSI OS Zone")]
        [Trend(Symbol.ArrowDown, OutputColor.Blue, SymbolColor = OutputColor.Blue)]
        public ITriggerDataSeries LRSIOSZone { get; set; }

        [Trigger("Long Exit Signal")]
        [Graphics(Symbol.Exit, OutputColor.Blue, SymbolLocation.Above)]
        [Alert("Long exit signal detected!", "others")]
        public virtual ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short exit Signal")]
        [Graphics(Symbol.Exit, OutputColor.Red, SymbolLocation.Below)]
        [Alert("Short exit signal detected!", "others")]
        public virtual ITriggerDataSeries ShortExitSignal { get; set; }

        public ITriggerDataSeries LongSetup { get; set; }

        public ITriggerDataSeries ShortSetup { get; set; }

        #endregion

        /// <summary>
        /// Long signal state from the previous OnCalculate call; it is read before being recomputed
        /// at the end of the call, so it blocks repeat entries and enables long exits.
        /// </summary>
        private bool LongTradeAlert;

        private bool ShortTradeAlert;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<EhlersLaguerreRelativeStrengthIndexIndicator>(i =>
            {
                i.DampingFactor = DampingFactor;
                i.Price = Price;
            });

            // Constant series let All.Cross compare LRSI against a level the same way it compares
            // two series.
            LRSIOBLevel = CreateConstantSeries(LRSIOBL);
            LRSIOSLevel = CreateConstantSeries(LRSIOSL);
            LRSIMidLevel = CreateConstantSeries(50d);
        }

        protected override void OnCalculate(int index)
        {
            LRSIOBZone[index] = LRSI[index] >= LRSIOBLevel[index];

            LRSIOSZone[index] = LRSI[index] <= LRSIOSLevel[index];

            // Signal parameters

            var crossAboveOS = All.Cross(LRSI, LRSIOSLevel, index);
            // The level is passed first, since the calls here read as the first series crossing
            // above the second; this is LRSI falling through 80 with the defaults.
            var crossBelowOB = All.Cross(LRSIOBLevel, LRSI, index);
            var crossBelowOS = All.Cross(LRSIOSLevel, LRSI, index);
            var crossBelowMid = All.Cross(LRSIMidLevel, LRSI, index);

            // Any downward crossing of the three levels ends a long; for example, LRSI dropping
            // from 55 to 45 crosses only the mid line and still exits.
            var longExitParams = crossBelowOS || crossBelowOB || crossBelowMid;

            // Same arguments as crossBelowOB, so short entries and the OB part of long exits fire
            // on the same bar.
            var crossBelowOB1 = All.Cross(LRSIOBLevel, LRSI, index);
            var crossAboveOB = All.Cross(LRSI, LRSIOBLevel, index);
            var crossAboveOS1 = All.Cross(LRSI, LRSIOSLevel, index);
            var crossAboveMid = All.Cross(LRSI, LRSIMidLevel, index);

            // shortExitParams contains crossAboveOS1, which is computed like crossAboveOS, so the
            // second clause of the long entry adds nothing beyond !LongTradeAlert; a long is
            // signalled on an upward OS cross whenever no long is flagged, even while a short is.
            var shortExitParams = crossAboveOB || crossAboveOS1 || crossAboveMid;

            // Signals

            LongSignal[index] = (!LongTradeAlert && !ShortTradeAlert && crossAboveOS) ||
                (!LongTradeAlert && shortExitParams && crossAboveOS);

            // Exits are raised only while the previous-bar flag shows a long; otherwise false is
            // written so the series has a value on every bar.
            LongExitSignal[index] = LongTradeAlert ? longExitParams : false;

            // As on the long side, longExitParams includes the same OB crossing, so this reduces
            // to !ShortTradeAlert && crossBelowOB1.
            ShortSignal[index] = (!ShortTradeAlert && !LongTradeAlert && crossBelowOB1) ||
                (!ShortTradeAlert && longExitParams && crossBelowOB1);

            ShortExitSignal[index] = ShortTradeAlert ? shortExitParams : false;

            // Updated only after all four signals are written, so this bar's signals used the
            // prior state; moving these lines above the signals would make the exits read the
            // state this bar's entry just set.
            LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);

            ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);

            // Trade alerts

            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];

            // Closes only when at least one buy position is open and a long exit fired; the count
            // is queried on every call.
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];

            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];

            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
    }
}
