/*
 * Builds STARC bands on each bar and looks for price turning back from them. The middle band is a
 * moving average of the chosen price. The outer bands sit the ATR times the multiplier above and
 * below it, using an ATR with Wilder smoothing. Each bar's close, open, low and high are then
 * tested against the bands with a one-bar and a two-bar reversal pattern. The results go into
 * LongSetup/ShortSetup, which become LongSignal/ShortSignal according to SDS, and
 * SetBuySellTriggers runs last. OnInitialize must run before OnCalculate because it creates every
 * series that OnCalculate reads.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems {

[TradingSystem(
 "STARC Bands Reversal System",
 "{6FBC58F0-7C42-42AF-82E5-B12135DBEEAF}",
 Format = "STARC Bands Reversal System\r\nUB / MB / LB (%AtrPeriods%,%AtrDeviation%,%MaPrice%,%MaPeriods%,%MAType%) = %UpperBand% / %MiddleBand% / %LowerBand%",
 IsOverlay = true,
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
public class STARCBandsReversalSystem : ExtendedTradingSystem {

    [Parameter("STARC Bands ATR Periods", ParameterType.Integer, DefaultValue = 15, MinValue = 1)]
    public int AtrPeriods { get; set; }

    // Scales the ATR into the distance of each outer band from the middle band. For example, 2
    // with an ATR of 1.5 puts the bands 3 points either side.
    [Parameter("STARC Bands ATR Multiplier", ParameterType.Double, DefaultValue = 2, MinValue = 0.1)]
    public double AtrDeviation { get; set; }

    [Parameter("STARC Bands Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.TypicalPrice)]
    public DataSeriesType MaPrice { get; set; }

    [Parameter("STARC Bands Periods", ParameterType.Integer, DefaultValue = 6, MinValue = 1)]
    public int MaPeriods { get; set; }

    [Parameter("STARC Bands Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
    public MovingAverageType MAType { get; set; }

    // AlertForAll copies each setup straight to its signal. Any other value sends the setup
    // through AnalysisTools.SignalRemove together with the opposite setup.
    [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
    public SignalMethod SDS { get; set; }

    [Output("STARC Upper Band", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Violet)]
    public IIndicatorDataSeries UpperBand { get; set; }

    [Output("STARC Middle Band", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.DarkBlue)]
    public IIndicatorDataSeries MiddleBand { get; set; }

    [Output("STARC Lower Band", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Violet)]
    public IIndicatorDataSeries LowerBand { get; set; }

    /// <summary>
    /// Private indicator instances
    /// </summary>

    IDataSeries _price;
    // Raw bar prices read by bar index in OnCalculate. They are null until OnInitialize assigns
    // them.
    IDataSeries _c;
    IDataSeries _o;
    IDataSeries _l;
    IDataSeries _h;
    AverageTrueRangeIndicator _indicator;


    /// <summary>
    /// Public output series
    /// </summary>
    public ITriggerDataSeries LongSetup { get; set; }
    public ITriggerDataSeries ShortSetup { get; set; }

    /// <summary>
    /// Called to initialze the trading system.
    /// </summary>

    protected override void OnInitialize() {
        base.OnInitialize();

        // Only the ATR series of this indicator is read. Its period comes from AtrPeriods and is
        // fixed when the indicator is created.
        _indicator = CreateIndicator<AverageTrueRangeIndicator>(i => {
            i.Period = AtrPeriods;
            i.SmoothingType = SmoothingType.Wilders;
        });

        // The average follows the MaPrice choice, while the reversal tests below always use the
        // raw close, open, low and high.
        _price = CreateSeries(MaPrice);
        _c = CreateSeries(DataSeriesType.Close);
        _o = CreateSeries(DataSeriesType.Open);
        _l = CreateSeries(DataSeriesType.Low);
        _h = CreateSeries(DataSeriesType.High);

    }

    /// <summary>
    /// Called for each bar index to calculate values for that index.
    /// </summary>
    /// <param name="index">Current bar index</param>

    protected override void OnCalculate(int index) {

        // calculate indicators
        double atr = _indicator.ATR[index];
        // Average of _price over MaPeriods bars ending at index, of the kind chosen by MAType.
        double priceMa = All.Mov(index, _price, MaPeriods, MAType);
        double dev = AtrDeviation * atr;

        // Fill STARC Bands
        MiddleBand[index] = priceMa;
        // Example: priceMa 100 and dev 3 give an upper band of 103 and a lower band of 97. With O
        // 96.5, C 98 and L 96.8, the one-bar long test below is true, since 98 > 96.5, 98 > 97 and
        // 96.8 <= 97.
        UpperBand[index] = priceMa + dev;
        LowerBand[index] = priceMa - dev;

        // save close, open, low, and high to variables for simpler reading
        double C = _c[index];
        double O = _o[index];
        double L = _l[index];
        double H = _h[index];

        // long signal rules
        bool condition1 = C > O
            && C > LowerBand[index]
            && L <= LowerBand[index];

        // The two-bar pattern compares this bar with the bar at index + 1, including the LowerBand
        // value stored there. It therefore uses whatever an earlier OnCalculate call wrote at that
        // position.
        bool condition2 = C > O
            && C > LowerBand[index]
            && C > _o[index + 1]
            && _c[index + 1] < _o[index + 1]
            && _l[index + 1] <= LowerBand[index + 1];

        // Either pattern is enough, and the bar counts once even when both match.
        LongSetup[index] = condition1 || condition2;

        // short signal rules
        condition1 = C < O
            && C < UpperBand[index]
            && H >= UpperBand[index];

        // Mirror of the long rules: a down bar closing under the upper band after a touch at or
        // above it, now or at index + 1.
        condition2 = C < O
            && C < UpperBand[index]
            && C < _o[index + 1]
            && _c[index + 1] > _o[index + 1]
            && _h[index + 1] >= UpperBand[index + 1];

        ShortSetup[index] = condition1 || condition2;

        // signals

        LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], AnalysisTools.SignalRemove(LongSetup, ShortSetup, index));

        // If is a method call, so C# evaluates both arguments first. SignalRemove therefore runs
        // on every bar even in AlertForAll mode.
        ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], AnalysisTools.SignalRemove(ShortSetup, LongSetup, index));

        // Runs after both signals for this index have been written, so it sees the final values.
        SetBuySellTriggers(index);

    }

}

}
