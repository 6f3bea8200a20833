using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.TradingSystems {
    /// <summary>
    /// Trading system that enters when Chande's TrendScore holds at its extreme and exits when it
    /// crosses zero; it stays out of the market between an exit and the next entry.
    /// </summary>
    [
        TradingSystem(
            "Chande's TrendScore Trend Surfing System",
            "{FD33F171-B7B9-4DC3-B3D7-D3D1E3D1A6F7}",
            Format = "Chande's TrendScore Trend Surfing System\r\nChande's TrendScore (%PriceType%) = %TrendScore%",
            IsOverlay = false,
            Description = @"
Overview

This trading system uses Chande`s TrendScore indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Chande`s TrendScore equals 10 for 2 bars

Long Exit = Chande`s TrendScore crosses below zero

Short Entry = Chande`s TrendScore equals -10 for 2 bars

Short Exit = Chande`s TrenScore crosses above zero

")]
    [LevelLine(
        0,
        Style = LineStyle.Dot,
        Color = OutputColor.Black)]
    public class ChandesTrendScoreTrendSurfingSystem : ExtendedTradingSystem, INotAlwaysInTheMarket {        
        /// <summary>
        /// Created in OnInitialize, so TrendScore may only be read after initialization.
        /// </summary>
        private ChandesTrendScoreIndicator _indicator;
        /// <summary>
        /// Constant zero series, used as the second line for the zero-cross tests.
        /// </summary>
        private IDataSeries                _zeroLevel;

        #region StaticParameters

        [Parameter(
            "Chande's TrendScore Price",
            ParameterType.Enumeration,
            DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }
        #endregion

        #region Outputs
        [Output(
            "TrendScore",
            Style = LineStyle.Solid,
            Thickness = 2,
            Color = OutputColor.Aqua)]
        public IIndicatorDataSeries TrendScore { get { return _indicator.TrendScore; } }
        #endregion

        #region Triggers
        [Trigger("Long Exit Signal")]
        [Alert("Long exit signal detected!", "others")]
        [Graphics(Symbol.Exit, OutputColor.Blue, SymbolLocation.Above)]
        public virtual ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short Exit Signal")]
        [Alert("Short exit signal detected!", "others")]
        [Graphics(Symbol.Exit, OutputColor.Red, SymbolLocation.Below)]
        public virtual ITriggerDataSeries ShortExitSignal { get; set; }
        #endregion
        #region Overides Functions
        /// <summary>
        /// Builds the TrendScore indicator with the chosen price type and creates the zero line
        /// used for the exit crosses.
        /// </summary>
        protected override void OnInitialize() {
            base.OnInitialize();

            // Create indicator instances.
            _indicator = CreateIndicator<ChandesTrendScoreIndicator>(
                i => {
                    i.PriceType = PriceType;
                });

            _zeroLevel = this.CreateConstantSeries(0);
        }
        
        /// <summary>
        /// Works out this bar's entry and exit signals, then turns them into buy and sell orders
        /// based on how many positions are open.
        /// </summary>
        protected override void OnCalculate(int index) {
            // Long entry/exit logic, take note 1 = true and 0 = false
            bool a           = TrendScore[index].Equal(10).ToBool();                                      // The current Trend Score value is 10
            // BarsSince counts back from index to the last bar whose score was not 10, so equality
            // with exactly 2 holds only on the bar where the run of 10s reaches that length, not
            // on every later bar.
            bool b           = ((IAnalysisToolsUtility)All).BarsSince(TrendScore, index, i => TrendScore[i] != 10) == 2;    // Verify that the Trend Score value has been 10 for 2 bars
            bool longEntry   = (a && b);                                                       // Verify that a and b are true

            // The zero line is passed first and TrendScore second, which is the reverse of the
            // short exit call on the line that tests the cross above zero.
            bool longExitCondition1 = All.Cross(_zeroLevel, TrendScore, index);                                             // The Trend Score value crosses below zero
            

            // Short entry/exit logic, take note 1 = true and 0 = false
            bool c = TrendScore[index] == -10;                                          // The current Trend Score value is -10
            // Mirror of the long run test: the count must be exactly 2 bars since the score last
            // differed from -10.
            bool d = ((IAnalysisToolsUtility)All).BarsSince(TrendScore, index, i => TrendScore[i] != -10) == 2;      // Verify that the Trend Score value has been -10 for 2 bars
            bool shortEntry = (c && d);                                                 // Verify that c and d are true

            // TrendScore is passed first here, so this is the opposite crossing direction from the
            // long exit test.
            bool shortExitCondition2 = All.Cross(TrendScore, _zeroLevel, index);                                            // The Trend Score value crosses above zero


            // Temporary variable
            bool longExit   = ((IAnalysisToolsUtility)All).SignalFlag(LongSignal, LongExitSignal, index + 1);  // Verify if a long signal is still active
            // index + 1 is the previous bar, so both flags reflect signal state before this bar's
            // signals are written.
            bool shortExit  = ((IAnalysisToolsUtility)All).SignalFlag(ShortSignal, ShortExitSignal, index + 1);  // Verify if a short signal is still active

            // Generate Long and Short Signals
            LongSignal[index] = (
                (!longExit
                && !shortExit
                && longEntry)
                || (!longExit
                && shortExitCondition2
                && longEntry));
            
            // An exit fires only while a long is flagged as active, so a zero cross with no open
            // long signal leaves this trigger false.
            LongExitSignal[index] = (longExit && longExitCondition1);

            // The second branch lets a short entry fire even while a long is active, provided that
            // bar also crosses for the long exit.
            ShortSignal[index] = (
                (!shortExit
                && !longExit
                && shortEntry)
                || (!shortExit
                && longExitCondition1
                && shortEntry));

            // As with the long exit, this needs an active short flag from the previous bar.
            ShortExitSignal[index] = (shortExit && shortExitCondition2);

            // Buy and Sell Logic
            OpenBuy[index]  = (Trading.GetBuyPositionCount() == 0)  && LongSignal[index];
            // Position counts gate the orders, so a signal never opens a second buy while one is
            // open, or closes when none is.
            CloseBuy[index] = (Trading.GetBuyPositionCount() > 0)   && LongExitSignal[index];

            OpenSell[index] = (Trading.GetSellPositionCount() == 0) && ShortSignal[index];
            CloseSell[index] = (Trading.GetSellPositionCount() > 0) && ShortExitSignal[index];
        } 
        #endregion
    }
}
