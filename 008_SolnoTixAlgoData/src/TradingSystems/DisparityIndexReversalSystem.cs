namespace SolnoTix.Algo.Data.TradingSystems
{
    using IxneDor.Algo;
    using SolnoTix.Enums;
    using IxneDor.Algo.Interfaces;

    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Data.Indicators;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Interfaces;

    [TradingSystem(
        "Disparity Index Reversal System",
        "{ECF7F672-014B-4959-B5E9-21F927BE79D2}",
        Format = "Disparity Index Reversal System\n" +
            "DI (%PriceType%,%Period%,%matype%) = %DisparityIndex%, DI OB/OS Levels = %DIOBL% / %DIOSL%",
        IsOverlay = false,
        Description = "\n" +
            "Overview\n\n" +
            "This trading system uses the Disparity Index to generate signals for potential trading opportunities.\n\n" +
            "The signals are generated using the following logic:\n\n" +
            "Long Entry = Disparity Index crosses above its OverSold Level\n\n"+
            "Long Exit = Disparity Index crosses below its OverBought Level, its Zero Level, or its OverSold Level\n\n" +
            "Short Entry = Disparity Index crosses below its OverBought Level\n\n"+
            "Short Exit = Disparity Index crosses above its OverSold Level, its Zero Level, or its OverBought Level\n\n")]
    public class DisparityIndexReversalSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        private DisparityIndexIndicator _indicator;

        [Parameter("Disparity Index Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("Disparity Index Periods", ParameterType.Integer, DefaultValue = 13, MinValue = 1)]
        public int Period { get; set; }

        [Parameter("Disparity Index MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType MAType { get; set; }

        /// <summary>
        /// The overbought threshold is at least 0; with the defaults of 0.5 and -0.5, the two zones
        /// sit symmetrically around zero.
        /// </summary>
        [Parameter("DI OverBought Level", ParameterType.Double, DefaultValue = 0.5, MinValue = 0)]
        public double DIOBL { get; set; }
        [Parameter("DI OverSold Level", ParameterType.Double, DefaultValue = -0.5, MinValue = -9999, MaxValue = 0)]
        public double DIOSL { get; set; }

        [Output("Index", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Teal)]
        public IIndicatorDataSeries DisparityIndex { get { return _indicator.DisparityIndex; } }

        [Output("DI OB Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries DIOBLevel { get; private set; }

        [Output("DI OS Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries DIOSLevel { get; private set; }

        [Output("Disparity Index Zero Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Black)]
        public IDataSeries DIZeroLevel { get; private set; }

        [Trigger("DI OB Zone"), Trend(Symbol.Dot, OutputColor.Red, SymbolColor = OutputColor.Red)]
        public ITriggerDataSeries DIOBZone { get; set; }
        [Trigger("DI OS Zone"), Trend(Symbol.Dot, OutputColor.Blue, SymbolColor = OutputColor.Blue)]
        public ITriggerDataSeries DIOSZone { get; set; }

        [Trigger("Long Exit Signal"), Alert("Long exit signal detected!", "others")]
        public virtual ITriggerDataSeries LongExitSignal { get; set; }
        [Trigger("Short exit Signal"), Alert("Short exit signal detected!", "others")]
        public virtual ITriggerDataSeries ShortExitSignal { get; set; }

        /// <summary>
        /// Position flags carried across calls: set from the latest entry and exit signals and read
        /// by the next bar's signals.
        /// </summary>
        private bool LongTradeAlert;
        private bool ShortTradeAlert;

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _indicator = CreateIndicator<DisparityIndexIndicator>(i =>
            {
                i.Period = this.Period;
                i.PriceType = this.PriceType;
                i.MAType = this.MAType;
            });
            // Each level is copied into its series when the series is created, so later changes to
            // DIOBL or DIOSL take effect only through a new OnInitialize.
            DIOBLevel = CreateConstantSeries(DIOBL);
            DIOSLevel = CreateConstantSeries(DIOSL);
            DIZeroLevel = CreateConstantSeries(0.0);
        }

        protected override void OnCalculate(int index)
        {
            // The zone tests are inclusive, so with the defaults an index of exactly 0.5 counts as
            // overbought.
            DIOBZone[index] = DisparityIndex[index] >= DIOBLevel[index];
            DIOSZone[index] = DisparityIndex[index] <= DIOSLevel[index];

            // Long
            bool diCO_OS = All.Cross(DisparityIndex, DIOSLevel, index); // Core
            bool diOS_CO = All.Cross(DIOSLevel, DisparityIndex, index); // Exit
            bool diOB_CO = All.Cross(DIOBLevel, DisparityIndex, index); // Exit
            bool diZERO_CO = All.Cross(DIZeroLevel, DisparityIndex, index); // Exit

            // Any one of three downward crosses ends a long: through the oversold, zero or
            // overbought level. For example, an index falling from 0.6 to 0.4 crosses the
            // overbought level and exits.
            bool longExit = diOS_CO || diOB_CO || diZERO_CO;

            // Short
            bool diCU_OB = All.Cross(DIOBLevel, DisparityIndex, index); // Entry
            // diCU_OB above is the short entry, the index crossing below the overbought level; the
            // three crosses from here are upward moves that end a short.
            bool diOB_CU = All.Cross(DisparityIndex, DIOBLevel, index); // Exit
            bool diOS_CU = All.Cross(DisparityIndex, DIOSLevel, index); // Exit
            bool diZERO_CU = All.Cross(DisparityIndex, DIZeroLevel, index); // Exit

            // With the default levels, an index rising from -0.1 to 0.1 crosses zero and ends a
            // short.
            bool shortExit = diOB_CU || diOS_CU || diZERO_CU;

            // As in the long rules, an entry needs no long flag and either no short flag or a
            // short exit on this bar, so a long can replace a short on the same bar.
            LongSignal[index] = (!LongTradeAlert && !ShortTradeAlert && diCO_OS) || (!LongTradeAlert && shortExit && diCO_OS);
            // An exit is reported only while the long flag is set, so crosses with no flagged long
            // produce no exit.
            LongExitSignal[index] = LongTradeAlert && longExit; 
            ShortSignal[index] = (!ShortTradeAlert && !LongTradeAlert && diCU_OB) || (!ShortTradeAlert && longExit && diCU_OB);
            ShortExitSignal[index] = ShortTradeAlert && shortExit;

            // The flags update after this bar's signals, so the signals above use the state from
            // the previous bar.
            LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
            ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);

            // Order triggers check actual position counts: they open only when none exist on that
            // side and close only when at least one does.
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];

            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
    }
}
