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
        "Disparity Index Cross System",
        "{3DC885B6-FD89-47A8-9F9D-2D0CAB928A69}",
        Format = "Disparity Index Cross System\n" +
            "DI (%PriceType%,%Period%,%matype%) = %DisparityIndex%",
        IsOverlay = false,
        Description = "\n" +
            "Overview\n\n" +
            "This trading system uses the Disparity Index to generate signals for potential trading opportunities.\n\n" +
            "The signals are generated using the following logic:\n\n" +
            "Long Entry = Disparity Index crosses above zero\n\n"+
            "Long Exit = Disparity Index crosses below zero\n\n" +
            "Short Entry = Disparity Index crosses below zero\n\n"+
            "Short Exit = Disparity Index crosses above zero\n\n")]
    public class DisparityIndexCrossSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Built in OnInitialize; the DisparityIndex getter reads through it, so it must be set
        /// before the output is used.
        /// </summary>
        private DisparityIndexIndicator _indicator;

        [Parameter("Disparity Index Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("Disparity Index Periods", ParameterType.Integer, DefaultValue = 13, MinValue = 1)]
        public int Period { get; set; }

        [Parameter("Disparity Index MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType MAType { get; set; }

        [Output("Index", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Teal)]
        public IIndicatorDataSeries DisparityIndex { get { return _indicator.DisparityIndex; } }

        [Output("Disparity Index Zero Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Black)]
        public IDataSeries DiZero { get; private set; }

        [Trigger("Disparity Index Long Trend")]
        public ITriggerDataSeries DiLongTrend { get; set; }
        [Trigger("Disparity Index Short Trend")]
        public ITriggerDataSeries DiShortTrend { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _indicator = CreateIndicator<DisparityIndexIndicator>(i =>
            {
                i.Period = this.Period;
                i.PriceType = this.PriceType;
                i.MAType = this.MAType;
            });
            // Zero is held as a constant series so it can be passed to Cross like any other series
            // and drawn as the zero-line output.
            DiZero = CreateConstantSeries(0.0);
        }

        protected override void OnCalculate(int index)
        {
            // The same two series in opposite argument orders give the two crossing directions
            // described for long and short entries.
            LongSignal[index] = All.Cross(DisparityIndex, DiZero, index);
            ShortSignal[index] = All.Cross(DiZero, DisparityIndex, index);
            // The comparisons are strict, so both trend triggers stay false on a bar where the
            // index is exactly 0.0.
            DiLongTrend[index] = DisparityIndex[index] > DiZero[index];
            DiShortTrend[index] = DisparityIndex[index] < DiZero[index];
            // Called after the signals are written, so it uses this bar's values.
            SetBuySellTriggers(index);
        }
    }
}
