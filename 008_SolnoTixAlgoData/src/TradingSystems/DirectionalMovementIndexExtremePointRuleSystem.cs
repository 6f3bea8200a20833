namespace SolnoTix.Algo.Data.TradingSystems
{
    using IxneDor.Algo;
    using IxneDor.Algo.Interfaces;

    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Data.Indicators;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Interfaces;

    [TradingSystem(
        "Directional Movement Index \"Extreme Point Rule\" System",
        "{64F4B822-900C-4F58-9298-EA4C0AE1E6AF}",
        Format = "Directional Movement Index \"Extreme Point Rule\" System\n" +
            "+DI (%Period%) = %PlusDI%, -DI (%Period%) = %MinusDI%\n" +
            "Long \"Entreme Point\" = %LongExtremePoint%, Short \"Extreme Point\" = %ShortExtremePoint%",
        IsOverlay = true,
        Description = "\n" +
            "Overview\n\n" +
            "This trading system uses the Directional Movement Index to generate signals for potential trading opportunities.\n\n" +
            "The signals are generated using the following logic:\n\n" +
            "Long Entry = +DI is greater than -DI and the Close price crosses above the High price of the bar when +DI crossed above -DI\n\n"+
            "Long Exit = +DI crosses below -DI\n\n" +
            "Short Entry = +DI is less than -DI and the Close price crosses below the Low price of bar when +DI crossed below -DI\n\n"+
            "Short Exit = +DI crosses above -DI\n\n")]
    public class DirectionalMovementIndexExtremePointRuleSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        /// <summary>
        /// Whether a long trade counts as open after the last calculated bar; the next OnCalculate
        /// reads it before recomputing it.
        /// </summary>
        private bool LongTradeAlert;
        private bool ShortTradeAlert;
        private DirectionalMovementIndexIndicator _indicator; 

        [Parameter("DMI Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1)]
        public int Period { get; set; }

        [Output("+DI", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue, GroupName = "FR1")]
        public IIndicatorDataSeries PlusDI { get { return _indicator.PlusDI; } }

        [Output("-DI", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red, GroupName = "FR1")]
        public IIndicatorDataSeries MinusDI { get { return _indicator.MinusDI; } }

        [Output("Long EP Level", Style = LineStyle.Points, Color = OutputColor.Blue, Thickness = 1)]
        public IIndicatorDataSeries LongExtremePoint { get; set; }

        [Output("Short EP Level", Style = LineStyle.Points, Color = OutputColor.Red, Thickness = 1)]
        public IIndicatorDataSeries ShortExtremePoint { get; set; }

        [Trigger("Long exit Signal"), Alert("Long exit signal detected!", "others")]
        public virtual ITriggerDataSeries LongExitSignal { get; set; }
        [Trigger("Short exit Signal"), Alert("Short exit signal detected!", "others")]
        public virtual ITriggerDataSeries ShortExitSignal { get; set; }

        public ITriggerDataSeries LongExitSetup { get; set; }
        public ITriggerDataSeries ShortExitSetup { get; set; }

        /// <summary>
        /// High, Low and Close series created in OnInitialize, used for the extreme-point levels
        /// and the breakout crosses.
        /// </summary>
        private IDataSeries _h;
        private IDataSeries _l;
        private IDataSeries _c;

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _indicator = CreateIndicator<DirectionalMovementIndexIndicator>(e => e.Period = this.Period);

            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
            _c = CreateSeries(DataSeriesType.Close);
        }

        protected override void OnCalculate(int index)
        {
            // Per the description, ShortExitSetup is +DI crossing above -DI and LongExitSetup is
            // +DI crossing below it; each also serves as the setup bar for the opposite entry.
            LongExitSetup[index] = All.Cross(MinusDI, PlusDI, index);
            ShortExitSetup[index] = All.Cross(PlusDI, MinusDI, index);

            // ValueWhen takes the High at a bar where ShortExitSetup held, which per the
            // description is the latest +DI-over--DI cross; the short level likewise takes the Low
            // at a LongExitSetup bar.
            LongExtremePoint[index] = All.ValueWhen(_h, index, 1, i => ShortExitSetup[i]);
            ShortExtremePoint[index] = All.ValueWhen(_l, index, 1, i => LongExitSetup[i]);

            // Entry
            bool plusDiLessMinusDI = PlusDI[index] > MinusDI[index];
            // A long entry needs the Close to cross over the stored level and +DI to be above -DI
            // on the same bar.
            bool hCrossover = All.Cross(_c, LongExtremePoint, index);
            bool longSignal = plusDiLessMinusDI && hCrossover;

            bool plusDiGreaterMinusDI = PlusDI[index] < MinusDI[index];
            // The argument order is reversed here, so this detects the Close crossing under the
            // short level.
            bool lCrossUnder = All.Cross(ShortExtremePoint, _c, index);
            bool shortSignal = plusDiGreaterMinusDI && lCrossUnder;

            // A long fires only when no long is flagged and either no short is flagged or the
            // short is being exited on this bar, which lets a short flip to a long on one bar.
            LongSignal[index] = (!LongTradeAlert && !ShortTradeAlert && longSignal) || (!LongTradeAlert && ShortExitSetup[index] && longSignal);
            // Exits are reported only while the matching flag is set, so a cross with no flagged
            // long signals nothing.
            LongExitSignal[index] = LongTradeAlert && LongExitSetup[index];
            ShortSignal[index] = (!ShortTradeAlert && !LongTradeAlert && shortSignal) || (!ShortTradeAlert && LongExitSetup[index] && shortSignal);
            ShortExitSignal[index] = ShortTradeAlert && ShortExitSetup[index];

            // The flags are updated only after this bar's signals, so the signals above always see
            // the state left by the previous bar.
            LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
            ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);

            // Orders check the live position counts rather than the flags: an entry is sent only
            // when no position exists on that side, and a close only when one does.
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];

            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
    }
}
