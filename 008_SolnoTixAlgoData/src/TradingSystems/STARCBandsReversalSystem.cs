/*
 * Draws STARC bands and flags reversal candles that touch them. Each OnCalculate call averages the
 * MaPrice series into the middle band and offsets it by AtrDeviation times the ATR to get the
 * outer bands. It then tests the current bar against those bands, and for the 2-bar forms also the
 * bar at index + 1, which the description calls "1 bar ago". Raw results go to LongSetup and
 * ShortSetup. The signal series either copy them or, in always-in-the-market mode, pass them
 * through AnalysisTools.SignalRemove, and SetBuySellTriggers finishes each bar. OnInitialize has
 * to run first, since it builds the ATR indicator and every series OnCalculate reads.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("STARC Bands Reversal System",
                   "{6FBC58F0-7C42-42AF-82E5-B12135DBEEAF}",
                   IsOverlay = true,
                   Format = "STARC Bands Reversal System\nUB / MB / LB (%AtrPeriods%,%AtrDeviation%,%MaPrice%,%MaPeriods%,%MAType%) = %UpperBand% / %MiddleBand% / %LowerBand%",
                   Description = @"
Overview

This trading system uses the Stoller Average Range Channels (STARC Bands) to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Price reverses from the Lower STARC Band using either a 1-bar or 2-bar reversal formation.

Long 1-Bar Formation = Close price > Open price AND Close price > Lower Band AND Low price <= Lower Band

Long 2-Bar Formation = Close price > Open price AND Close price > Lower Band AND Close price > Open price 1 bar ago AND Close price 1 bar ago < Open price 1 bar ago AND Low price 1 bar ago <= Lower Band 1 bar ago


Short Signal = Price reverses from the Upper STARC Band using either a 1-bar or 2-bar reversal formation.

Short 1-Bar Formation = Close price < Open price AND Close price < Upper Band AND High price >= Upper Band

Short 2-Bar Formation = Close price < Open price AND Close price < Upper Band AND Close price < Open price 1 bar ago AND Close price 1 bar ago > Open price 1 bar ago AND High price 1 bar ago >= Upper Band 1 bar ago

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
    public class STARCBandsReversalSystem : ExtendedTradingSystem
    {
        // Series picked by MaPrice that the middle band averages; the four fields below hold
        // close, open, low and high for the candle tests.
        private IDataSeries _price;
        private IDataSeries _c;
        private IDataSeries _o;
        private IDataSeries _l;
        private IDataSeries _h;
        // Supplies the ATR value that sets how far the outer bands sit from the middle band.
        private AverageTrueRangeIndicator _indicator;

        [Parameter("STARC Bands ATR Periods", ParameterType.Integer, MinValue = 1, DefaultValue = 15)]
        public int AtrPeriods { get; set; }

        // Scales the ATR into the band offset: with an ATR of 1.5 and the default 2, each outer
        // band sits 3 away from the middle band.
        [Parameter("STARC Bands ATR Multiplier", ParameterType.Double, MinValue = 0.1, DefaultValue = 2d)]
        public double AtrDeviation { get; set; }

        [Parameter("STARC Bands Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice)]
        public DataSeriesType MaPrice { get; set; }

        [Parameter("STARC Bands Periods", ParameterType.Integer, MinValue = 1, DefaultValue = 6)]
        public int MaPeriods { get; set; }

        [Parameter("STARC Bands Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MAType { get; set; }

        // Chooses whether the signal series copy the raw setups or go through SignalRemove against
        // the opposite setup.
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlwaysInTheMarket)]
        public SignalMethod SDS { get; set; }

        [Output("STARC Upper Band", Color = OutputColor.LightBlue, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries UpperBand { get; set; }

        [Output("STARC Middle Band", Color = OutputColor.DarkBlue, Thickness = 1, Style = LineStyle.Dot)]
        public IIndicatorDataSeries MiddleBand { get; set; }

        [Output("STARC Lower Band", Color = OutputColor.LightBlue, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries LowerBand { get; set; }

        // Raw formation results per bar. SignalRemove reads them by series rather than by single
        // value, so both must be written before the signals are computed.
        public ITriggerDataSeries LongSetup { get; set; }

        public ITriggerDataSeries ShortSetup { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Smoothing is fixed to a simple moving average here; MAType only shapes the middle
            // band, not the ATR.
            _indicator = CreateIndicator<AverageTrueRangeIndicator>(i => { i.Period = AtrPeriods; i.SmoothingType = SmoothingType.SimpleMovingAverage; });

            _price = CreateSeries(MaPrice);
            _c = CreateSeries(DataSeriesType.Close);
            _o = CreateSeries(DataSeriesType.Open);
            _l = CreateSeries(DataSeriesType.Low);
            _h = CreateSeries(DataSeriesType.High);
        }

        protected override void OnCalculate(int index)
        {
            double atr = _indicator.ATR[index];
            // Middle band is the MAType average of the MaPrice series (median price by default)
            // over MaPeriods bars.
            double ma = All.Mov(index, _price, MaPeriods, MAType);
            double atrM = AtrDeviation * atr;

            // Worked case: average 100, ATR 1.5, multiplier 2 gives middle 100, upper 103, lower
            // 97.
            MiddleBand[index] = ma;
            UpperBand[index] = ma + atrM;
            LowerBand[index] = ma - atrM;

            // Current-bar candle values are cached once; the 2-bar tests still read the series
            // directly at index + 1.
            double _close = _c[index];
            double _open = _o[index];
            double _low = _l[index];
            double _high = _h[index];

            // Long 1-Bar Setup
            bool longFormationA = _close > _open && _close > LowerBand[index] && _low <= LowerBand[index];
            // Long 2-Bar Setup
            bool longFormationB = _close > _open && _close > LowerBand[index] && _close > _o[index + 1] && _c[index + 1] < _o[index + 1] && _l[index + 1] <= LowerBand[index + 1];
            // Either formation is enough. With a lower band of 97, a bar opening at 97.5, dipping
            // to 96.8 and closing at 98 meets the 1-bar test.
            LongSetup[index] = longFormationA | longFormationB;

            // Short 1-Bar Setup
            bool shortFormationA = _close < _open && _close < UpperBand[index] && _high >= UpperBand[index];
            // Short 2-Bar Setup
            bool shortFormationB = _close < _open && _close < UpperBand[index] && _close < _o[index + 1] && _c[index + 1] > _o[index + 1] && _h[index + 1] >= UpperBand[index + 1];
            // Mirrors the long case. With an upper band of 103, a bar opening at 102.5, reaching
            // 103.2 and closing at 102 meets the 1-bar test.
            ShortSetup[index] = shortFormationA | shortFormationB;

            // Signals
            LongSignal[index] = If(SDS == SignalMethod.AlwaysInTheMarket, AnalysisTools.SignalRemove(LongSetup, ShortSetup, index), LongSetup[index]);
            // In always-in-the-market mode SignalRemove filters the setup against the opposite one. The argument
            // order is mirrored here compared with line 461.
            ShortSignal[index] = If(SDS == SignalMethod.AlwaysInTheMarket, AnalysisTools.SignalRemove(ShortSetup, LongSetup, index), ShortSetup[index]);
            // Called only after both signal series hold this bar's values.
            SetBuySellTriggers(index);
        }
    }
}
