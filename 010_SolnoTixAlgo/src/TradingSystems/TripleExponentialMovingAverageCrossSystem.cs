/*
 * Trades crossings between a fast and a slow Triple Exponential Moving Average. Each is its own
 * indicator, built from separate price, period and moving-average-type parameters. Each
 * OnCalculate call writes this bar's cross signals and trend states from the two lines and then
 * runs the inherited trigger step. LongSignal and ShortSignal are overridden with pass-through
 * accessors, so the overrides differ from the base only in the trigger, graphics and alert
 * attributes they carry.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Triple Exponential Moving Average (TEMA) Cross System", 
        "{396BE1A2-5837-416F-8A89-834268D466E1}",
        Format = "Triple Exponential Moving Average (TEMA) Cross System\r\nFast TEMA (%ftpr%,%ftlen%,%ftmat%) = %FastTema%, Slow TEMA (%stpr%,%stlen%,%stmat%) = %SlowTema%",
        IsOverlay = true,
        Description=@"
Overview

This trading system uses fast and slow Triple Exponential Moving Averages to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Fast TEMA crosses above Slow TEMA

Long Exit = Fast TEMA crosses below Slow TEMA

Short Entry = Fast TEMA crosses below Slow TEMA

Short Exit = Fast TEMA crosses above Slow TEMA

")]
    public class TripleExponentialMovingAverageCrossSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Both are assigned in OnInitialize, and FastTema and SlowTema read from them, so neither
        /// output can be used before then.
        /// </summary>
        private TripleExponentialMovingAverageIndicator _fast;
        private TripleExponentialMovingAverageIndicator _slow;

        [Parameter("Fast TEMA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType ftpr { get; set; }

        /// <summary>
        /// The defaults are 34 for fast and 50 for slow. The two period parameters are independent
        /// and are not checked against each other.
        /// </summary>
        [Parameter("Fast TEMA Periods", ParameterType.Integer, DefaultValue = 34, MinValue = 1, MaxValue = 9999)]
        public int ftlen { get; set; }

        [Parameter("Fast TEMA MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType ftmat { get; set; }

        [Parameter("Slow TEMA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType stpr { get; set; }

        [Parameter("Slow TEMA Periods", ParameterType.Integer, DefaultValue = 50, MinValue = 1, MaxValue = 9999)]
        public int stlen { get; set; }

        [Parameter("Slow TEMA MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType stmat { get; set; }

        [Output("Fast TEMA", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries FastTema
        {
            get { return _fast.Tema; }
        }

        [Output("Slow TEMA", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Violet)]
        public IIndicatorDataSeries SlowTema
        {
            get { return _slow.Tema; }
        }
        
        [Trigger("TEMA Long Trend")]
        [Trend(Symbol.ArrowUp, OutputColor.Aqua)]
        public ITriggerDataSeries TemaLongTrend { get; set; }
        
        [Trigger("TEMA Short Trend")]
        [Trend(Symbol.ArrowDown, OutputColor.Violet)]
        public ITriggerDataSeries TemaShortTrend { get; set; }

        [Trigger("Long Signal")]
        [Graphics(Symbol.ArrowUp, OutputColor.Aqua, SymbolLocation.Below)]
        [Alert("Long signal detected! Fast TEMA crossed above Slow TEMA.", "others")]
        public override ITriggerDataSeries LongSignal
        {
            get
            {
                return base.LongSignal;
            }
            set
            {
                base.LongSignal = value;
            }
        }

        [Trigger("Short Signal")]
        [Graphics(Symbol.ArrowDown, OutputColor.Violet, SymbolLocation.Above)]
        [Alert("Short signal detected! Fast TEMA crossed below Slow TEMA.", "others")]
        public override ITriggerDataSeries ShortSignal
        {
            get
            {
                return base.ShortSignal;
            }
            set
            {
                base.ShortSignal = value;
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Each indicator gets its own type, price and length, copied once when it is created.
            _fast = CreateIndicator<TripleExponentialMovingAverageIndicator>
                (i =>
                {
                    i.Mat = ftmat;
                    i.Mapr = ftpr;
                    i.Len = ftlen;
                });

            _slow = CreateIndicator<TripleExponentialMovingAverageIndicator>
                (i =>
                {
                    i.Mat = stmat;
                    i.Mapr = stpr;
                    i.Len = stlen;
                });
        }

        protected override void OnCalculate(int index)
        {
            // Crosses
            LongSignal[index] = All.Cross(FastTema, SlowTema, index);
            // The swapped arguments test the opposite crossing, which is used as the short entry.
            ShortSignal[index] = All.Cross(SlowTema, FastTema, index);

            // Trends
            TemaLongTrend[index] = FastTema[index] > SlowTema[index];
            // When the two TEMAs are equal, neither trend flag is set.
            TemaShortTrend[index] = FastTema[index] < SlowTema[index];

            // Runs after both signal series and both trend flags hold this bar's values.
            SetBuySellTriggers(index);
        }
    }
}
