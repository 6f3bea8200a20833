/*
 * Trades crosses between the close and a trailing stop-loss reversal level. The level comes from
 * one indicator configured with the mode, price, ATR settings and pip distance. On each bar, a
 * long signal is written when the close crosses the level one way and a short signal when it
 * crosses the other way. Two trend triggers record which side of the level the close is on, and
 * SetBuySellTriggers runs last.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems {

[TradingSystem(
 "Trailing Stoploss Reversal Level Cross System",
 "{1624EC07-8E3F-4D7D-A6B0-12223017C0FF}",
 Format = "Trailing Stoploss Reversal Level Cross System\r\nTSRL (%Mode% / %atrperiods%,%atrsmperiods%,%atrmult% / %Pips%) = %Tsl%",
 IsOverlay = true,
 Description = @"
Overview

This trading system uses the Trailing Stoploss Reversal Level indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Close price crosses above the Trailing Stoploss Reversal Level

Long Exit = Close price crosses below the Trailing Stoploss Reversal Level

Short Entry = Close price crosses below the Trailing Stoploss Reversal Level

Short Exit = Close price crosses above the Trailing Stoploss Reversal Level

")]

public class TrailingStoplossReversalLevelCrossSystem : ExtendedTradingSystem {

    [Parameter("TSRL Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
    public DataSeriesType Price { get; set; }
    [Parameter("TSRL Mode", ParameterType.Enumeration, DefaultValue = TrailingStoplossModeEnum.Volatility)]
    public TrailingStoplossModeEnum Mode { get; set; }
    /// <summary>
    /// AtrPeriods, AtrSmPeriods, AtrMult and Pips are all passed to the indicator whatever Mode is,
    /// so the indicator decides which of them apply.
    /// </summary>
    [Parameter("ATR Periods (If Mode = Volatility)", ParameterType.Integer, DefaultValue = 14)]
    public int AtrPeriods { get; set; }
    [Parameter("ATR Smoothing Periods (If Mode = Volatility)", ParameterType.Integer, DefaultValue = 14)]
    public int AtrSmPeriods { get; set; }
    [Parameter("ATR Multiplier (If Mode = Volatility)", ParameterType.Double, DefaultValue = 2.824, NumberDecimalDigits = 3)]
    public double AtrMult { get; set; }
    [Parameter("# of Pips to Trail ( (If Mode = Pips)", ParameterType.Integer, DefaultValue = 20)]
    public int Pips { get; set; }

    [Output("Traling Stoploss Reversal Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
    public IIndicatorDataSeries Tsl { get { return _indicator.Tsl; } }

	[Trend(Symbol.ArrowUp, OutputColor.Blue)]
	[Trigger("TSRL Long Trend")]
	public ITriggerDataSeries TsrlLongTrend { get; set; }

	[Trend(Symbol.ArrowDown, OutputColor.Red)]
	[Trigger("TSRL Short Trend")]
	public ITriggerDataSeries TsrlShortTrend { get; set; }

    private TrailingStoplossReversalLevelIndicator _indicator;
    private IDataSeries _c;

    /// <summary>
    /// Called to initialze the trading system.
    /// </summary>

    protected override void OnInitialize() {
        base.OnInitialize();

        _indicator = CreateIndicator<TrailingStoplossReversalLevelIndicator>(i =>
        {
            i.AtrMult = AtrMult;
            i.AtrPeriods = AtrPeriods;
            i.AtrSmPeriods = AtrSmPeriods;
            i.Price = Price;
            i.Mode = Mode;
            i.Pips = Pips;
        });

        // The raw close used for the crosses and trend tests, separate from the configurable Price
        // given to the indicator.
        _c = CreateSeries(DataSeriesType.Close);

    }

    /// <summary>
    /// Called for each bar index to calculate values for that index.
    /// </summary>
    /// <param name="index">Current bar index</param>

    protected override void OnCalculate (int index) {
        // Unlike the other systems here, this one lets the base class calculate before the signals
        // are written.
        base.OnCalculate(index);

        LongSignal[index] = All.Cross(_c, Tsl, index);
        // Reversed argument order gives the downward cross.
        ShortSignal[index] = All.Cross(Tsl, _c, index);
		// A close exactly on the level sets neither trend flag.
		TsrlLongTrend[index] = _c[index] > Tsl[index];
		TsrlShortTrend[index] = _c[index] < Tsl[index];
        SetBuySellTriggers(index);

    }
    
}

}
