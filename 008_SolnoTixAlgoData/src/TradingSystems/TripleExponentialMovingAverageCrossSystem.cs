/*
 * Compares two independently configured TEMA lines, one labelled fast and one slow, and signals on
 * their crossings. OnInitialize builds one TripleExponentialMovingAverageIndicator per side from
 * that side's own price, length and MA-type parameters. OnCalculate derives the cross signals and
 * the level-based trend triggers for each bar, then hands the signals to the inherited
 * SetBuySellTriggers. Apart from the two indicators, nothing is kept between bars.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using IxneDor.Algo;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Interfaces;
using IxneDor.Algo.Interfaces;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Triple Exponential Moving Average (TEMA) Cross System",
        "{396BE1A2-5837-416F-8A89-834268D466E1}",
        Format = "Triple Exponential Moving Average (TEMA) Cross System\nFast TEMA (%ftpr%,%ftlen%,%ftmat%) = %FastTema%, Slow TEMA (%stpr%,%stlen%,%stmat%) = %SlowTema%",
        IsOverlay = true,
        Description = @"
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
        /// The two fields differ only in the parameters given to them; nothing requires ftlen to be
        /// smaller than stlen, although the defaults are 34 and 50.
        /// </summary>
        private TripleExponentialMovingAverageIndicator _fast;
        private TripleExponentialMovingAverageIndicator _slow;

        [Parameter("Fast TEMA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType ftpr { get; set; }

        [Parameter("Fast TEMA Periods", DefaultValue = 34, MinValue = 1, MaxValue = 9999)]
        public int ftlen { get; set; }

        /// <summary>
        /// The MA type is chosen separately for each side, so the fast and slow lines may use
        /// different averaging.
        /// </summary>
        [Parameter("Fast TEMA MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType ftmat { get; set; }


        [Parameter("Slow TEMA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType stpr { get; set; }

        [Parameter("Slow TEMA Periods", DefaultValue = 50, MinValue = 1, MaxValue = 9999)]
        public int stlen { get; set; }

        [Parameter("Slow TEMA MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType stmat { get; set; }


        [Output("Fast TEMA", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Cyan)]
        public IIndicatorDataSeries FastTema
        {
            get { return _fast.Tema; }
        }

        [Output("Slow TEMA", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries SlowTema
        {
            get { return _slow.Tema; }
        }


        /// <summary>
        /// Set on every bar where the fast line is above the slow line, not only on the bar where
        /// the crossing happens.
        /// </summary>
        [Trigger("TEMA Long Trend")]
	    public ITriggerDataSeries TemaLongTrend { get; set; }

        [Trigger("TEMA Short Trend")]
        public ITriggerDataSeries TemaShortTrend { get; set; }

        /// <summary>
        /// Overrides the base LongSignal so that this class can attach its own alert text;
        /// ShortSignal below does the same.
        /// </summary>
        [Trigger("Long Signal")]
        [Alert("Long signal detected! Fast TEMA crossed above Slow TEMA.", "others")]
        public override ITriggerDataSeries LongSignal { get; set; }

        [Trigger("Short Signal")]
        [Alert("Short signal detected! Fast TEMA crossed below Slow TEMA.", "others")]
        public override ITriggerDataSeries ShortSignal { get; set; }


        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Each callback configures only its own instance; the fast and slow settings never
            // mix.
            _fast = CreateIndicator<TripleExponentialMovingAverageIndicator>(i =>
            {
                i.Mat = ftmat;
                i.Mapr = ftpr;
                i.Len = ftlen;
            });

            _slow = CreateIndicator<TripleExponentialMovingAverageIndicator>(i =>
            {
                i.Mat = stmat;
                i.Mapr = stpr;
                i.Len = stlen;
            });
        }

        protected override void OnCalculate(int index)
        {
            // Argument order sets direction: FastTema first is the fast line crossing above the
            // slow one, and the reverse call is the crossing below.
            LongSignal[index] = All.Cross(FastTema, SlowTema, index);
            ShortSignal[index] = All.Cross(SlowTema, FastTema, index);

            // The comparisons are strict, so when the two TEMAs are equal, for example 10.5 and
            // 10.5, both trend triggers are false for that bar.
            TemaLongTrend[index] = FastTema[index] > SlowTema[index];
            TemaShortTrend[index] = FastTema[index] < SlowTema[index];

            // Called after both signals are written, so it sees this bar's values.
            SetBuySellTriggers(index);
        }
    }
}
