/*
 * Turns five-bar turning points in the Linear Regression Slope into long and short signals.
 * OnInitialize builds the slope indicator from the four LRS parameters, and it must run before any
 * slope value is read. On each bar, OnCalculate splits the slope into rising and falling
 * histograms and tests the last five slope values for a trough or a peak. It then filters those
 * setups by the chosen signal method and passes the bar to SetBuySellTriggers.
 */
using System;
using System.ComponentModel;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo;
using SolnoTix.Algo.Data;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Linear Regression Slope Tops / Bottoms Reversal System", "{8DD93557-B5F5-4D78-963F-2F31E9BD24FF}", IsOverlay = false, Format = "Linear Regression Slope Tops / Bottoms Reversal System\nLRS (%RegPeriods%,%PriceType%,%SmoothPeriods%,%SmoothType%) = %LRS%", Description = @"
Overview

This trading system uses the Linear Regression Slope indicator to generate trading signals.

Long Signal = Linear Regression Slope forms a 5-bar Trough Fractal formation (i.e. a lowest low value with 2 subsequent lower low values on each side of it). This formation can form while the Linear Regression Slope is above or below zero. If it forms while below zero, it may be considered a potential reversal signal; if forms while above zero it may be considered a potential continuation signal

Short Signal = Linear Regression Slope forms a 5-bar Peak Fractal formation (i.e. a highest high value with 2 subsequent lower high values on each side of it). This formation can form while the Linear Regression Slope is above or below zero. If it forms while above zero, it may be considered a potential reversal signal; if it forms while below zero it may be considered a potential continuation signal

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
    public class LinearRegressionSlopeTopsBottomsReversalSystem : ExtendedTradingSystem
    {
        // Source of the slope values; the LRS output reads through this field, so it is usable
        // only after OnInitialize.
        private LinearRegressionSlopeIndicator _indicator;

        [Parameter("LRS Regression Periods", ParameterType.Integer, DefaultValue = 13, MinValue = 1)]
        public int RegPeriods { get; set; }

        [Parameter("LRS Regression Price", ParameterType.Enumeration, DefaultValue = SolnoTix.Algo.DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("LRS Pre-Smoothing Price Periods", ParameterType.Integer, DefaultValue = 1, MinValue = 1)]
        public int SmoothPeriods { get; set; }

        [Parameter("LRS Pre-Smoothing MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType SmoothType { get; set; }

        // AlertForAll passes every setup through as a signal; other values filter each side
        // through SignalRemove against the opposite side.
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }

        [Output("LRS", Color = OutputColor.Black, Style = LineStyle.Histogram, Thickness = 1, GroupName = "Fr1")]
        public IIndicatorDataSeries LRS { get { return _indicator.LRS; } }

        [Output("Upward Slope", Color = OutputColor.Blue, Style = LineStyle.Histogram, Thickness = 1, GroupName = "Fr1")]
        public IIndicatorDataSeries UpSlope { get; set; }

        [Output("Downward Slope", Color = OutputColor.Red, Style = LineStyle.Histogram, Thickness = 1, GroupName = "Fr1")]
        public IIndicatorDataSeries DownSlope { get; set; }

        [Output("LRS Zero Line", Color = OutputColor.Black, Style = LineStyle.Points, Thickness = 1, GroupName = "Fr1")]
        public IDataSeries LRSZeroLevel { get; private set; }

        // Raw turning-point flags, before the signal method filter.
        public ITriggerDataSeries LongSetup { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Same four settings as the indicator's own parameters, so the slope tested below
            // follows whatever is chosen here.
            _indicator = CreateIndicator<LinearRegressionSlopeIndicator>(i =>
            {
                i.PriceType = PriceType;
                i.RegPeriods = RegPeriods;
                i.SmoothPeriods = SmoothPeriods;
                i.SmoothType = SmoothType;
            });

            // Flat reference at zero drawn with the slope histogram.
            LRSZeroLevel = CreateConstantSeries(0);
        }

        protected override void OnCalculate(int index)
        {
            //
            //  Calculate upward / downward slope histogram values based on the slope direction
            //
            UpSlope[index] = If((LRS[index] >= LRS[index + 1]), LRS[index], double.NaN);
            // The tests are complementary, so an unchanged slope is drawn as upward and each bar
            // with comparable values lands in exactly one histogram.
            DownSlope[index] = If((LRS[index] < LRS[index + 1]), LRS[index], double.NaN);

            //
            //  Calculate long & short entry signals
            //
            LongSetup[index] = LRS[index] > LRS[index + 1] && LRS[index + 1] > LRS[index + 2]
                && LRS[index + 2] < LRS[index + 3] && LRS[index + 3] < LRS[index + 4];

            // The long test above makes index + 2 a strict trough, with two falling values on its
            // older side and two rising ones after it, so the signal lands two bars after the low.
            // For example, slope values -0.4, -0.6, -0.9, -0.7, -0.5 from index + 4 down to index
            // pass. This short test is the mirror: a strict peak at index + 2.
            ShortSetup[index] = LRS[index] < LRS[index + 1] && LRS[index + 1] < LRS[index + 2]
                && LRS[index + 2] > LRS[index + 3] && LRS[index + 3] > LRS[index + 4];

            // The first comparisons point in opposite directions, so LongSetup and ShortSetup are
            // never both true on one bar, and any equal neighbour blocks both. Because If is a
            // method call, SignalRemove is evaluated whatever the method.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));

            // Called last, once both signal series hold this bar's values.
            SetBuySellTriggers(index);
        }
    }
}
