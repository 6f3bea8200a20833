/*
 * Turns the sign of a smoothed kurtosis line into trade signals. OnInitialize builds the kurtosis
 * indicator from the six parameters and a constant zero series. OnCalculate then compares the
 * indicator's Fsk line with that zero series on each bar, writes crossing signals and two trend
 * flags, and finishes with SetBuySellTriggers.
 */
using System;
using IxneDor;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;

using SolnoTix.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Data.Indicators;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Kurtosis Cross System",
        "{5579FA3D-39E4-4E60-8582-B6DAED1F35E8}",
        Format = "Kurtosis Cross System\nKurtosis (%kprc%,%kper%,%fkper%,%fkmat%,%fskper%,%fskmat%) = %fsk%",
        IsOverlay = false,
        Description =
@"
Overview

This trading system uses the Kurtosis indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Kurtosis indicator crosses above zero

Long Exit = Kurtosis indicator crosses below zero

Short Entry = Kurtosis indicator crosses below zero

Short Exit = Kurtosis indicator crosses above zero

")]
    public class KurtosisCrossSystem : ExtendedTradingSystem
    {
        #region Variables
        /// <summary>
        /// Source of Fsk. It is null until OnInitialize, so reading the Fsk getter earlier throws.
        /// </summary>
        private KurtosisIndicator _indicator;

        #endregion


        #region Parameters

        [Parameter("Kurtosis Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Kprc { get; set; }

        [Parameter("Kurtosis Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
        public int Kper { get; set; }

        [Parameter("Kurtosis Smoothing Periods", ParameterType.Integer, DefaultValue = 66, MinValue = 1, MaxValue = 9999)]
        public int Fkper { get; set; }

        [Parameter("Kurtosis Smoothing Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType Fkmat { get; set; }

        [Parameter("Kurtosis Double Smoothing Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
        public int Fskper { get; set; }

        [Parameter("Kurtosis Double Smoothing Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Fskmat { get; set; }

        #endregion


        #region Output
        [Output("Fsk", Color = OutputColor.DeepPink, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries Fsk { get { return _indicator.Fsk; } }

        [Output("Kurtosis Zero Level", Color = OutputColor.Black, Style = LineStyle.Dot, Thickness = 1)]
        public IDataSeries FskZero { get; private set; }

        [Trigger("Kurtosis Long Trend")]
        public ITriggerDataSeries FskLongTrend { get; set; }

        [Trigger("Kurtosis Short Trend")]
        public ITriggerDataSeries FskShortTrend { get; set; }

        #endregion


        #region Overrides
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // All six settings are copied into the indicator once, here. Later changes to these
            // properties do not reach this instance.
            _indicator = CreateIndicator<KurtosisIndicator>(i =>
            {
                i.Kper = Kper;
                i.Kprc = Kprc;
                i.Fkmat = Fkmat;
                i.Fkper = Fkper;
                i.Fskmat = Fskmat;
                i.Fskper = Fskper;
            });

            // A constant series of 0 lets the zero level be drawn as an output and passed to
            // All.Cross in the same form as Fsk.
            FskZero = CreateConstantSeries(0);
        }


        protected override void OnCalculate(int index)
        {
            // The order of arguments sets the direction: Fsk first gives the long signal and the
            // zero series first gives the short one, matching the description's cross above and
            // cross below zero.
            LongSignal[index] = All.Cross(Fsk, FskZero, index);
            ShortSignal[index] = All.Cross(FskZero, Fsk, index);

            // The comparisons are strict, so a bar where Fsk is exactly 0 sets neither flag. A NaN
            // Fsk also sets neither, because any comparison with NaN is false.
            FskLongTrend[index] = Fsk[index] > FskZero[index];
            FskShortTrend[index] = Fsk[index] < FskZero[index];

            // Called after this bar's signals are set, so it acts on them.
            SetBuySellTriggers(index);
        }
        #endregion
    }
}
