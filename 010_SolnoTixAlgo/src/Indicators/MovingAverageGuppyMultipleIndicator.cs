/*
 * Plots twelve moving averages of one price series at once, split into a short group and a long
 * group. OnInitialize builds the price series chosen by MaPrice once. Then, for each bar index,
 * OnCalculate calls All.Mov twelve times with that same series and the same MaType, changing only
 * the period, and writes each result into its own output series. The twelve outputs do not feed
 * each other, so their order does not matter. Only _barSeries is carried between calls, and it
 * must be set by OnInitialize before any OnCalculate runs.
 */
namespace SolnoTix.Algo.Indicators
{
    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Interfaces;

    // The Format label lists MaPrice, MaType and all twelve period parameters but has no result
    // placeholder, so the display text shows the settings rather than the computed values.
    [Indicator("Moving Average - Guppy Multiple (GMMA)", "{73476984-60E7-4544-9F82-420744F93A11}",
        Format = "Guppy MMA (%MaPrice%,%MaType%,%ShortMA1_Periods%,%ShortMA2_Periods%,%ShortMA3_Periods%,%ShortMA4_Periods%,%ShortMA5_Periods%,%ShortMA6_Periods%,%LongMA1_Periods%,%LongMA2_Periods%,%LongMA3_Periods%,%LongMA4_Periods%,%LongMA5_Periods%,%LongMA6_Periods%)",
        Description = "\r\nGuppy Multiple Moving Average (GMMA)\r\n\r\nOverview\r\n\r\nThe Guppy Multiple Moving Average (GMMA) indicator was developed by Daryl Guppy and introduced in “Trading Tactics” in 1997. It has also been thoroughly explained in Guppy’s later book “Trend Trading”. \r\n\r\nThe GMMA consists of 2 groups of moving averages. The short-term group consists of 3, 5, 8, 10, 12, and 15 periods moving averages and the long-term group consists of 30, 35, 40, 45, 50, and 60 periods moving averages.\r\n\r\nInterpretation\r\n\r\nThe GMMA is generally used to help identify and evaluate short-term trading activity and long-term investment activity and the trend environment they form. It is not meant to be used as a “moving average crossover signal”. \r\n\r\nThe slope angles and amount of separation (or compression) among the long-term group of moving averages is used to determine trend strength (and weakness) while the slope angles and amount of separation (or compression) of the short-term group determines the nature of trading activity. Compression is commonly regarded as showing agreement on price and value and simultaneous compression of both groups of moving averages signifies a possible change in trend direction.\r\n\r\nGuppy recommends trading in the direction of the long-term group of moving averages.  Potential trading opportunities include: joining established trends at points of price weakness or when price breaks to new highs (or lows), and trading breakouts on dips (and rallies/rebounds).\r\n\r\n")]
    public class MovingAverageGuppyMultipleIndicator : Indicator
    {
        // The price series shared by all twelve averages; it is assigned only in OnInitialize.
        private IDataSeries _barSeries;

        // Chooses which bar value is averaged; the default is Close.
        [Parameter("GMMA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType MaPrice { get; set; }

        // Declared virtual, so a subclass can override it to change the default average type, as
        // the single-line moving-average indicators do with MAType. One type applies to all twelve
        // lines.
        [Parameter("GMMA MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public virtual MovingAverageType MaType { get; set; }


        // The six short periods default to 3, 5, 8, 10, 12 and 15. The declared range of -9999 to
        // 9999 admits zero and negative periods, which this class passes to All.Mov unchanged.
        [Parameter("Short MA1 Periods", ParameterType.Integer, DefaultValue = 3, MinValue = -9999, MaxValue = 9999)]
        public int ShortMA1_Periods { get; set; }

        [Parameter("Short MA2 Periods", ParameterType.Integer, DefaultValue = 5, MinValue = -9999, MaxValue = 9999)]
        public int ShortMA2_Periods { get; set; }

        [Parameter("Short MA3 Periods", ParameterType.Integer, DefaultValue = 8, MinValue = -9999, MaxValue = 9999)]
        public int ShortMA3_Periods { get; set; }

        [Parameter("Short MA4 Periods", ParameterType.Integer, DefaultValue = 10, MinValue = -9999, MaxValue = 9999)]
        public int ShortMA4_Periods { get; set; }

        [Parameter("Short MA5 Periods", ParameterType.Integer, DefaultValue = 12, MinValue = -9999, MaxValue = 9999)]
        public int ShortMA5_Periods { get; set; }

        [Parameter("Short MA6 Periods", ParameterType.Integer, DefaultValue = 15, MinValue = -9999, MaxValue = 9999)]
        public int ShortMA6_Periods { get; set; }


        // The six long periods default to 30, 35, 40, 45, 50 and 60, with the same range as the
        // short group. Nothing keeps a long period above any short one, so the groups can overlap
        // if set that way.
        [Parameter("Long MA1 Periods", ParameterType.Integer, DefaultValue = 30, MinValue = -9999, MaxValue = 9999)]
        public int LongMA1_Periods { get; set; }

        [Parameter("Long MA2 Periods", ParameterType.Integer, DefaultValue = 35, MinValue = -9999, MaxValue = 9999)]
        public int LongMA2_Periods { get; set; }

        [Parameter("Long MA3 Periods", ParameterType.Integer, DefaultValue = 40, MinValue = -9999, MaxValue = 9999)]
        public int LongMA3_Periods { get; set; }

        [Parameter("Long MA4 Periods", ParameterType.Integer, DefaultValue = 45, MinValue = -9999, MaxValue = 9999)]
        public int LongMA4_Periods { get; set; }

        [Parameter("Long MA5 Periods", ParameterType.Integer, DefaultValue = 50, MinValue = -9999, MaxValue = 9999)]
        public int LongMA5_Periods { get; set; }

        [Parameter("Long MA6 Periods", ParameterType.Integer, DefaultValue = 60, MinValue = -9999, MaxValue = 9999)]
        public int LongMA6_Periods { get; set; }

        // All short outputs are drawn dark blue and all long outputs dark red, so the two groups
        // are told apart by colour rather than line by line.
        [Output("(ShortMA1)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries ShortMA1 { get; set; }

        [Output("(ShortMA2)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries ShortMA2 { get; set; }

        [Output("(ShortMA3)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries ShortMA3 { get; set; }

        [Output("(ShortMA4)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries ShortMA4 { get; set; }

        [Output("(ShortMA5)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries ShortMA5 { get; set; }

        [Output("(ShortMA6)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries ShortMA6 { get; set; }

        [Output("(LongMA1)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkRed)]
        public IIndicatorDataSeries LongMA1 { get; set; }

        [Output("(LongMA2)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkRed)]
        public IIndicatorDataSeries LongMA2 { get; set; }

        [Output("(LongMA3)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkRed)]
        public IIndicatorDataSeries LongMA3 { get; set; }

        [Output("(LongMA4)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkRed)]
        public IIndicatorDataSeries LongMA4 { get; set; }

        [Output("(LongMA5)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkRed)]
        public IIndicatorDataSeries LongMA5 { get; set; }

        [Output("(LongMA6)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkRed)]
        public IIndicatorDataSeries LongMA6 { get; set; }

        protected override void OnInitialize()
        {
            // Built once here rather than per bar, so every OnCalculate call reads the same series
            // object.
            _barSeries = CreateSeries(MaPrice);
        }

        // Recomputes all twelve values for the given bar; nothing is cached between indexes in
        // this class.
        protected override void OnCalculate(int index)
        {
            // Each line pairs one output with its matching period parameter. A mismatch would plot
            // one period's average under another line's label without any error.
            ShortMA1[index] = All.Mov(index, _barSeries, ShortMA1_Periods, MaType);
            ShortMA2[index] = All.Mov(index, _barSeries, ShortMA2_Periods, MaType);
            ShortMA3[index] = All.Mov(index, _barSeries, ShortMA3_Periods, MaType);
            ShortMA4[index] = All.Mov(index, _barSeries, ShortMA4_Periods, MaType);
            ShortMA5[index] = All.Mov(index, _barSeries, ShortMA5_Periods, MaType);
            ShortMA6[index] = All.Mov(index, _barSeries, ShortMA6_Periods, MaType);
            // The long group uses the same series and average type as the short group; only the
            // periods differ.
            LongMA1[index] = All.Mov(index, _barSeries, LongMA1_Periods, MaType);
            LongMA2[index] = All.Mov(index, _barSeries, LongMA2_Periods, MaType);
            LongMA3[index] = All.Mov(index, _barSeries, LongMA3_Periods, MaType);
            LongMA4[index] = All.Mov(index, _barSeries, LongMA4_Periods, MaType);
            LongMA5[index] = All.Mov(index, _barSeries, LongMA5_Periods, MaType);
            LongMA6[index] = All.Mov(index, _barSeries, LongMA6_Periods, MaType);
        }
    }
}
