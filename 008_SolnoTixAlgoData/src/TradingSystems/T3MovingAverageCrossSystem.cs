/*
 * Builds a crossover system from two independently configured T3 moving averages. OnInitialize
 * creates one indicator from the fast settings and one from the slow settings. OnCalculate
 * compares their outputs on each bar: crossings become the long and short signals, and which line
 * sits above the other becomes separate long and short trend flags. Nothing in the code forces the
 * fast periods below the slow ones; only the labels mark which is which.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Data.Indicators;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystemAttribute(
        "T3 Moving Average Cross System",
        "{A47F00ED-0EBD-4CBC-91C7-3DC71E9B3EFC}",
        IsOverlay = true,
        Format = "T3 Moving Average Cross System\n" +
            "Fast T3 MA (%ftPr%,%fttPr%,%ftmt%,%ftb%) = %FastT3Ma%\n" +
            "Slow T3 MA (%stPr%,%sttPr%,%stmt%,%stb%) = %SlowT3Ma%",
        Description = "\n" +
            "Overview\n\n" +
            "This trading system uses fast and slow T3 Moving Averages to generate signals for potential trading opportunities.\n\n" +
            "The signals are generated using the following logic:\n\n" +
            "Long Entry = Fast T3 MA crosses above Slow T3 MA\n\n" +
            "Long Exit = Fast T3 MA crosses below Slow T3 MA\n\n" +
            "Short Entry = Fast T3 MA crosses below Slow T3 MA\n\n" +
            "Short Exit = Fast T3 MA crosses above Slow T3 MA\n\n"
    )]
    public class T3MovingAverageCrossSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Two separate instances of the same indicator type. FastT3Ma and SlowT3Ma read through
        /// them, so both must exist before any output is accessed.
        /// </summary>
        private T3MovingAverageIndicator _fast, _slow;

        #region Properties
        #region Parameters

        /// <summary>
        /// Each group of four parameters, fast and slow, is mapped one-to-one onto its own T3
        /// indicator, and the two groups never share a value.
        /// </summary>
        [Parameter("Fast T3 Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType ftPr { get; set; }

        [Parameter("Fast T3 Periods", ParameterType.Integer,
            DefaultValue = 5,
            MinValue = 1,
            MaxValue = 9999
        )]
        public int fttPr { get; set; }

        [Parameter("Fast T3 MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType ftmt { get; set; }

        /// <summary>
        /// The volume factor is limited to 0.0..5.0 by the attribute and passed unchanged into the
        /// indicator's B setting.
        /// </summary>
        [Parameter("Fast T3 Volume Factor", ParameterType.Double,
            DefaultValue = 0.7,
            MinValue = 0.0,
            MaxValue = 5.0
        )]
        public double ftb { get; set; }
        
        [Parameter("Slow T3 Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType stPr { get; set; }

        [Parameter("Slow T3 Periods", ParameterType.Integer,
            DefaultValue = 10,
            MinValue = 1,
            MaxValue = 9999
        )]
        public int sttPr { get; set; }

        [Parameter("Slow T3 MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType stmt { get; set; }

        [Parameter("Slow T3 Volume Factor", ParameterType.Double,
            DefaultValue = 0.7,
            MinValue = 0.0,
            MaxValue = 5.0
        )]
        public double stb { get; set; }

        #endregion Parameters

        #region Outputs

        [Output("Fast T3 MA", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
        public IIndicatorDataSeries FastT3Ma { get { return _fast.T3Ma; } }
        [Output("Slow T3 MA", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Red)]
        public IIndicatorDataSeries SlowT3Ma { get { return _slow.T3Ma; } }

        /// <summary>
        /// Unlike the crossing signals, these are plain comparisons evaluated on every bar, so they
        /// stay true for as long as the ordering of the two lines lasts.
        /// </summary>
        [Trigger("T3 MA Long Trend")]
        public ITriggerDataSeries T3MaLongTrend { get; set; }

        [Trigger("T3 MA Short Trend")]
        public ITriggerDataSeries T3MaShortTrend { get; set; }

        #endregion Outputs
        #endregion Properties

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _fast = CreateIndicator<T3MovingAverageIndicator>(p =>
            {
                p.Price = this.ftPr;
                p.Tpr = this.fttPr;
                p.MaType = this.ftmt;
                p.B = this.ftb;
            });

            _slow = CreateIndicator<T3MovingAverageIndicator>(p =>
            {
                p.Price = this.stPr;
                p.Tpr = this.sttPr;
                p.MaType = this.stmt;
                p.B = this.stb;
            });
        }

        protected override void OnCalculate(int index)
        {
            // Swapping the arguments in the short signal turns the same crossing test into the
            // opposite direction.
            LongSignal[index] = All.Cross(FastT3Ma, SlowT3Ma, index);

            ShortSignal[index] = All.Cross(SlowT3Ma, FastT3Ma, index);

            // The comparisons are strict. With fast at 101.2 and slow at 100.8, only the long
            // trend is true; when the two values are equal, both flags are false.
            T3MaLongTrend[index] = (FastT3Ma[index] > SlowT3Ma[index]);

            T3MaShortTrend[index] = (FastT3Ma[index] < SlowT3Ma[index]);

            // Called after every signal and trend series is written for this bar.
            SetBuySellTriggers(index);
        }
    }
}
