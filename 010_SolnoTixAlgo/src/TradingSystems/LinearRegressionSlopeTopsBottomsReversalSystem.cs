/*
 * Raises a long setup when the Linear Regression Slope forms a five-bar trough and a short setup
 * when it forms a five-bar peak, judged two bars after the turning point. OnInitialize builds the
 * slope indicator that LRS reads. OnCalculate then colours the histogram by direction and tests
 * the last five LRS values. It maps the setups to LongSignal and ShortSignal through SDS and
 * finally calls SetBuySellTriggers.
 */
using System;

using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem(
        "Linear Regression Slope Tops / Bottoms Reversal System",
        "{8DD93557-B5F5-4D78-963F-2F31E9BD24FF}",
        Format = "Linear Regression Slope Tops / Bottoms Reversal System\r\n" +
                 "LRS (%RegPeriods%,%PriceType%,%SmoothPeriods%,%SmoothType%) = %LRS%",
        IsOverlay = false,
        Description = "\r\nOverview\r\n\r\n" +
                      "This trading system uses the Linear Regression Slope indicator to generate trading signals.\r\n\r\n" +
                      "Long Signal = Linear Regression Slope forms a 5-bar Trough Fractal formation (i.e. a lowest low value with 2 subsequent lower low values on each side of it). This formation can form while the Linear Regression Slope is above or below zero. If it forms while below zero, it may be considered a potential reversal signal; if forms while above zero it may be considered a potential continuation signal\r\n\r\n" +
                      "Short Signal = Linear Regression Slope forms a 5-bar Peak Fractal formation (i.e. a highest high value with 2 subsequent lower high values on each side of it). This formation can form while the Linear Regression Slope is above or below zero. If it forms while above zero, it may be considered a potential reversal signal; if it forms while below zero it may be considered a potential continuation signal\r\n\r\n" +
                      "You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an \"always in the market\" system.\r\n\r\n" +                      
                      "Note: This system`s Auto-Trade mode will always attempt to request orders based on the \"always in the market\" method of generating signals to help ensure that only one position is open at any given time even if the option to \"Alert for ALL Signals\" is in use.\r\n\r\n"
    )]
    public class LinearRegressionSlopeTopsBottomsReversalSystem : ExtendedTradingSystem
    {
        // Created in OnInitialize. LRS delegates to it, so LRS cannot be read before
        // initialization.
        private LinearRegressionSlopeIndicator _indicator;
        
        [Parameter("LRS Regression Periods", ParameterType.Integer, DefaultValue = 13, MinValue = 1)]
        public int RegPeriods { get; set; }

        [Parameter("LRS Regression Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("LRS Pre-Smoothing Price Periods", ParameterType.Integer, DefaultValue = 1, MinValue = 1)]
        public int SmoothPeriods { get; set; }

        [Parameter("LRS Pre-Smoothing MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType SmoothType { get; set; }
        
        // AlertForAll passes each setup through unchanged. Any other value routes each side
        // through All.SignalRemove against the opposite setup.
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }

        [Output("LRS", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Black, GroupName = "Fr1")]
        public IIndicatorDataSeries LRS { get { return _indicator.LRS; } } 

        [Output("Upward Slope", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Blue, GroupName = "Fr1")]
        public IIndicatorDataSeries UpSlope { get; set; }

        [Output("Downward Slope", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Red, GroupName = "Fr1")]
        public IIndicatorDataSeries DownSlope { get; set; }

        [Output("LRS Zero Line", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Black, GroupName = "Fr1")]
        public IDataSeries LRSZeroLevel { get; private set; }

        // Per-bar fractal results with no plotted output, read again by All.SignalRemove when SDS
        // is not AlertForAll.
        public ITriggerDataSeries LongSetup { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }

        // Calls the base first, then copies the four LRS parameters into the indicator. The
        // constant zero series is built here for plotting.
        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<LinearRegressionSlopeIndicator>(i =>
            {
                i.PriceType = PriceType;
                i.RegPeriods = RegPeriods;
                i.SmoothPeriods = SmoothPeriods;
                i.SmoothType = SmoothType;
            });
            
            LRSZeroLevel = CreateConstantSeries(0);
        }

        protected override void OnCalculate(int index)
        {
            // Index + 1 is the previous bar. A rising or equal LRS goes to UpSlope and a falling
            // one to DownSlope, with NaN in the other, so each bar plots in one colour.
            UpSlope[index] = If(LRS[index] >= LRS[index + 1], LRS[index], double.NaN);
            DownSlope[index] = If(LRS[index] < LRS[index + 1], LRS[index], double.NaN);

            // Setups
            LongSetup[index] = (LRS[index] > LRS[index + 1]) && (LRS[index + 1] > LRS[index + 2]) && (LRS[index + 2] < LRS[index + 3]) && (LRS[index + 3] < LRS[index + 4]);
            // These tests use the last five LRS values, with index + 2 as the turning point. The
            // long test above needs two strict falls into index + 2 and two strict rises out of
            // it. Reading oldest to newest, the values 5, 3, 1, 2, 4 qualify, but any tie, such as
            // 3 followed by 3, fails. This line mirrors that test with two rises into a peak and
            // two falls after it, so a signal lands two bars after the turn.
            ShortSetup[index] = (LRS[index] < LRS[index + 1]) && (LRS[index + 1] < LRS[index + 2]) && (LRS[index + 2] > LRS[index + 3]) && (LRS[index + 3] > LRS[index + 4]);
            
            // Signals
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
            // As on the long side, SDS decides whether the raw setup or the All.SignalRemove
            // result, with the setups swapped, becomes the signal.
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));
            
            // Runs last, after both signals for this bar have been written.
            SetBuySellTriggers(index);
        }
    }
}
