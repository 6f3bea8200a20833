/*
 * Produces long and short signals from the crossing of two double exponential moving averages,
 * each with its own price, period and MA type settings. OnInitialize creates the fast and slow
 * indicators. OnCalculate reads their Dema series through FastDema and SlowDema, writes two cross
 * signals and two trend flags for the bar, then calls SetBuySellTriggers. FastDema and SlowDema
 * dereference the indicator fields, which stay null until OnInitialize runs.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using System;
using System.Collections.Generic;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Double Exponential Moving Average (DEMA) Cross System", "{B015F333-7DA2-4EFC-9681-56EB5B22FD29}",
        Format = @"Double Exponential Moving Average (DEMA) Cross System
Fast DEMA (%FastPriceType%,%FastPeriod%,%FastMAType%) = %FastDema%, Slow DEMA (%SlowPriceType%,%SlowPeriod%,%SlowMAType%) = %SlowDema%",
        IsOverlay = true,
        Description = @"
Overview

This trading system uses fast and slow Double Exponential Moving Averages to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Fast DEMA crosses above Slow DEMA

Long Exit = Fast DEMA crosses below Slow DEMA

Short Entry = Fast DEMA crosses below Slow DEMA

Short Exit = Fast DEMA crosses above Slow DEMA

")]
    public class DoubleExponentialMovingAverageCrossSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Both fields hold the same indicator type, and only the parameters copied in OnInitialize
        /// make one fast and one slow. Nothing here requires FastPeriod to be below SlowPeriod, so
        /// swapping the two values swaps which line leads.
        /// </summary>
        private DoubleExponentialMovingAverageIndicator _fastIndicator;
        private DoubleExponentialMovingAverageIndicator _slowIndicator;

        [Parameter("Fast DEMA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType FastPriceType { get; set; }

        [Parameter("Fast DEMA Periods", ParameterType.Integer, MinValue = 1, DefaultValue = 5)]
        public int FastPeriod { get; set; }

        [Parameter("Fast DEMA MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType FastMAType { get; set; }

        [Parameter("Slow DEMA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType SlowPriceType { get; set; }

        [Parameter("Slow DEMA Periods", ParameterType.Integer, MinValue = 1, DefaultValue = 13)]
        public int SlowPeriod { get; set; }

        [Parameter("Slow DEMA MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType SlowMAType { get; set; }

        [Output("Fast Dema", Thickness = 1, Style = LineStyle.Solid, Color = OutputColor.Cyan)]
        public IIndicatorDataSeries FastDema => _fastIndicator.Dema;

        [Output("Slow DEMA", Thickness = 1, Style = LineStyle.Solid, Color = OutputColor.Orange)]
        public IIndicatorDataSeries SlowDema => _slowIndicator.Dema;

        /// <summary>
        /// The trend flags compare levels on the current bar, while the signals come from crosses.
        /// </summary>
        [Trigger("DEMA Long Trend")]
        public ITriggerDataSeries DemaLongTrend { get; set; }

        [Trigger("DEMA Short Trend")]
        public ITriggerDataSeries DemaShortTrend { get; set; }

        /// <summary>
        /// Storage stays in the base property, and this override carries the Trigger and Alert
        /// attributes for this class.
        /// </summary>
        [Trigger("Long Signal")]
        [Alert("Long signal detected!", "others")]
        public override ITriggerDataSeries LongSignal
        {
            get { return base.LongSignal; }
            set { base.LongSignal = value; }
        }

        [Trigger("Short Signal")]
        [Alert("Short signal detected!", "others")]
        public override ITriggerDataSeries ShortSignal
        {
            get { return base.ShortSignal; }
            set { base.ShortSignal = value; }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Each indicator takes its MA type, period and price series from its own group of
            // three parameters.
            _fastIndicator = CreateIndicator<DoubleExponentialMovingAverageIndicator>(i =>
            {
                i.MAType = FastMAType;
                i.Period = FastPeriod;
                i.PriceType = FastPriceType;
            });
            _slowIndicator = CreateIndicator<DoubleExponentialMovingAverageIndicator>(i =>
            {
                i.MAType = SlowMAType;
                i.Period = SlowPeriod;
                i.PriceType = SlowPriceType;
            });

        }

        protected override void OnCalculate(int index)
        {
            // The same two series feed both crosses with their order swapped: fast first for long,
            // slow first for short.
            LongSignal[index] = All.Cross(FastDema, SlowDema, index);
            ShortSignal[index] = All.Cross(SlowDema, FastDema, index);
            // The comparisons are strict, so when the averages are equal, for example both at
            // 101.25, both trend flags are false for that bar.
            DemaLongTrend[index] = FastDema[index] > SlowDema[index];
            DemaShortTrend[index] = FastDema[index] < SlowDema[index];

            // This is called after all four series are written for this index, so anything it
            // reads from them sees current values.
            SetBuySellTriggers(index);
        }
    }
}
