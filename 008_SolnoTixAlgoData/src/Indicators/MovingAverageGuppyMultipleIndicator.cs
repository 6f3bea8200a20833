/*
 * Plots twelve moving averages of one price series as two groups of six, a short group in dark
 * blue and a long group in dark red. OnInitialize builds the source series once from MaPrice. For
 * every bar, OnCalculate then calls All.Mov twelve times on that same series, each time with its
 * own period parameter and the shared MaType. The twelve outputs do not depend on each other, so
 * their order in OnCalculate does not affect the results.
 */
using IxneDor.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
    // Each %…% placeholder in Format matches a property of this class: MaPrice, MaType and the
    // twelve period parameters in order. Renaming any of these properties without editing Format
    // would leave a placeholder that matches no property.
    [Indicator("Moving Average - Guppy Multiple (GMMA)", "{73476984-60E7-4544-9F82-420744F93A11}",
        Format = "Guppy MMA (%MaPrice%,%MaType%,%ShortMA1_Periods%,%ShortMA2_Periods%,%ShortMA3_Periods%,%ShortMA4_Periods%,%ShortMA5_Periods%,%ShortMA6_Periods%,%LongMA1_Periods%,%LongMA2_Periods%,%LongMA3_Periods%,%LongMA4_Periods%,%LongMA5_Periods%,%LongMA6_Periods%)",
        Description = "\nGuppy Multiple Moving Average (GMMA)\n\nOverview\n\nThe Guppy Multiple Moving Average (GMMA) indicator was developed by Daryl Guppy and introduced in “Trading Tactics” in 1997. It has also been thoroughly explained in Guppy’s later book “Trend Trading”. \n\nThe GMMA consists of 2 groups of moving averages. The short-term group consists of 3, 5, 8, 10, 12, and 15 periods moving averages and the long-term group consists of 30, 35, 40, 45, 50, and 60 periods moving averages.\n\nInterpretation\n\nThe GMMA is generally used to help identify and evaluate short-term trading activity and long-term investment activity and the trend environment they form. It is not meant to be used as a “moving average crossover signal”. \n\nThe slope angles and amount of separation (or compression) among the long-term group of moving averages is used to determine trend strength (and weakness) while the slope angles and amount of separation (or compression) of the short-term group determines the nature of trading activity. Compression is commonly regarded as showing agreement on price and value and simultaneous compression of both groups of moving averages signifies a possible change in trend direction.\n\nGuppy recommends trading in the direction of the long-term group of moving averages.  Potential trading opportunities include: joining established trends at points of price weakness or when price breaks to new highs (or lows), and trading breakouts on dips (and rallies/rebounds).\n\n")]
    public class MovingAverageGuppyMultipleIndicator : Indicator
    {
        // This is the one source series shared by all twelve averages. It is created in
        // OnInitialize, so OnCalculate relies on that call having happened first.
        private IDataSeries _barSeries;

        [Parameter("GMMA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType MaPrice { get; set; }

        // One averaging type applies to both groups. MaType is virtual, so a subclass can override
        // it, for example to change its default the way the other moving-average indicators
        // override MAType.
        [Parameter("GMMA MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public virtual MovingAverageType MaType { get; set; }

        // Each period parameter accepts values from −9999 to 9999, including zero and negative
        // values. No value is checked here: whatever is set goes to All.Mov unchanged.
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

        // The long group starts at 30 periods by default, twice the longest short default of 15.
        // Only the defaults keep the groups apart, because any long period may be set shorter than
        // a short one.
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

        // The six short outputs share the colour dark blue and the six long outputs share dark
        // red. Only that colour split, not the labels, tells the groups apart on the chart.
        [Output("(ShortMA1)", Color = OutputColor.DarkBlue, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries ShortMA1 { get; set; }
        [Output("(ShortMA2)", Color = OutputColor.DarkBlue, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries ShortMA2 { get; set; }
        [Output("(ShortMA3)", Color = OutputColor.DarkBlue, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries ShortMA3 { get; set; }
        [Output("(ShortMA4)", Color = OutputColor.DarkBlue, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries ShortMA4 { get; set; }
        [Output("(ShortMA5)", Color = OutputColor.DarkBlue, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries ShortMA5 { get; set; }
        [Output("(ShortMA6)", Color = OutputColor.DarkBlue, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries ShortMA6 { get; set; }
        [Output("(LongMA1)", Color = OutputColor.DarkRed, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries LongMA1 { get; set; }
        [Output("(LongMA2)", Color = OutputColor.DarkRed, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries LongMA2 { get; set; }
        [Output("(LongMA3)", Color = OutputColor.DarkRed, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries LongMA3 { get; set; }
        [Output("(LongMA4)", Color = OutputColor.DarkRed, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries LongMA4 { get; set; }
        [Output("(LongMA5)", Color = OutputColor.DarkRed, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries LongMA5 { get; set; }
        [Output("(LongMA6)", Color = OutputColor.DarkRed, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries LongMA6 { get; set; }

        // The price series is built once here, not per bar, because all twelve calls in
        // OnCalculate reuse the same series.
        protected override void OnInitialize()
        {
            _barSeries = CreateSeries(MaPrice);
        }

        protected override void OnCalculate(int index)
        {
            // Each short line pairs an output with its own period property, for example ShortMA1
            // with ShortMA1_Periods. Copying a line without changing both names would write one
            // average into two outputs or leave an output unset.
            ShortMA1[index] = All.Mov(index, _barSeries, ShortMA1_Periods, MaType);
            ShortMA2[index] = All.Mov(index, _barSeries, ShortMA2_Periods, MaType);
            ShortMA3[index] = All.Mov(index, _barSeries, ShortMA3_Periods, MaType);
            ShortMA4[index] = All.Mov(index, _barSeries, ShortMA4_Periods, MaType);
            ShortMA5[index] = All.Mov(index, _barSeries, ShortMA5_Periods, MaType);
            ShortMA6[index] = All.Mov(index, _barSeries, ShortMA6_Periods, MaType);

            // The long group follows the same pattern on the same _barSeries and MaType. Only the
            // period differs, so by default LongMA6 averages 60 bars where ShortMA1 averages 3.
            LongMA1[index] = All.Mov(index, _barSeries, LongMA1_Periods, MaType);
            LongMA2[index] = All.Mov(index, _barSeries, LongMA2_Periods, MaType);
            LongMA3[index] = All.Mov(index, _barSeries, LongMA3_Periods, MaType);
            LongMA4[index] = All.Mov(index, _barSeries, LongMA4_Periods, MaType);
            LongMA5[index] = All.Mov(index, _barSeries, LongMA5_Periods, MaType);
            LongMA6[index] = All.Mov(index, _barSeries, LongMA6_Periods, MaType);
        }
    }
}
