/*
 * Generates breakout signals from the resistance and support lines of a lookback indicator. A
 * cross of the close over resistance, or under support, marks the breakout bar in
 * LongEntryCond1/ShortEntryCond1. Without confirmation, that bar is the setup. With confirmation,
 * the high (or low) of the breakout bar is saved in a PCL series. A setup then needs the close to
 * cross that level while the latest breakout is at most 2 bars back. Setups become signals
 * according to SDS before SetBuySellTriggers runs.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems {

[TradingSystem(
 "Support and Resistance Breakout System",
 "{A20E6D62-401C-4EA8-8203-8FF468F1F633}",
 Format = "Support and Resistance Breakout System\r\nResistance (%LBP%) = %Res%, Support (%LBP%) = %Sup%",
 IsOverlay = true,
 Description = @"
Overview

This trading system uses the Support and Resistance indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Price breaks out above Resistance; an optional price confirmation setting is available - if used the Close price must cross above the High price of the breakout bar within the following 2 bars

Short Signal = Price breaks out below the Support; an optional price confirmation setting is available - if used the Close price must cross below the Low price of the breakout bar within the following 2 bars

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
public class SupportAndResistanceBreakoutSystem : ExtendedTradingSystem {

    [Parameter("Support/Resistance Lookback Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
    public int LBP { get; set; }
    [Parameter("Require Price Confirmation of Breakout?", ParameterType.Enumeration, DefaultValue = YesNo.No)]
    public YesNo PriceConfirmation { get; set; }
    [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = AlertMethod.AlertForAllSignals)]
    public AlertMethod SDS { get; set; }

    [Output("Resistance", Style = LineStyle.Points, Thickness = 2, Color = OutputColor.Blue)]
    public IIndicatorDataSeries Res { get { return _indicator.Res; } }
    [Output("Support", Style = LineStyle.Points, Thickness = 2, Color = OutputColor.Red)]
    public IIndicatorDataSeries Sup { get { return _indicator.Sup; } }
    /// <summary>
    /// The PCL series are written only inside the confirmation window and only when confirmation is
    /// on. On other bars they hold whatever value they already had.
    /// </summary>
    [Output("Long Signal PCL", Color = OutputColor.DarkGreen, Style = LineStyle.Points, Thickness = 2)]
    public IIndicatorDataSeries LongEntryCond3_PCL { get; set; }
    [Output("Short Signal PCL", Color = OutputColor.DarkPink, Style = LineStyle.Points, Thickness = 2)]
    public IIndicatorDataSeries ShortEntryCond3_PCL { get; set; }

    /// <summary>
    /// The overrides only attach trigger, chart symbol and alert attributes. Storage stays in the
    /// base class.
    /// </summary>
    [Trigger("Long Signal")]
    [Graphics(Symbol.ArrowUp, OutputColor.DarkGreen, SymbolLocation.Below)]
    [Alert("Long signal detected! Price has broken out above Resistance.", "others")]
    public override ITriggerDataSeries LongSignal { get { return base.LongSignal; } set { base.LongSignal = value; } }

    [Trigger("Short Signal")]
    [Graphics(Symbol.ArrowDown, OutputColor.DarkPink, SymbolLocation.Above)]
    [Alert("Short signal detected! Price has broken out below Support.", "others")]
    public override ITriggerDataSeries ShortSignal { get { return base.ShortSignal; } set { base.ShortSignal = value; } }

    /// <summary>
    /// The breakout conditions are kept as series rather than locals so that BarsSince and
    /// ValueWhen can look back over earlier bars.
    /// </summary>
    public ITriggerDataSeries LongEntryCond1 { get; set; }
    public ITriggerDataSeries ShortEntryCond1 { get; set; }
    public ITriggerDataSeries LongSetup { get; set; }
    public ITriggerDataSeries ShortSetup { get; set; }

    private SupportAndResistanceIndicator _indicator;
    private IDataSeries C, H, L;

    protected override void OnInitialize() {
        base.OnInitialize();
        _indicator = CreateIndicator<SupportAndResistanceIndicator>(p => {
            p.Lbp = LBP;
        });
        C = CreateSeries(DataSeriesType.Close);
        H = CreateSeries(DataSeriesType.High);
        L = CreateSeries(DataSeriesType.Low);
    }

    protected override void OnCalculate(int index) {
        // tools is the same object as All, and the method uses both names for it.
        IAnalysisToolsUtility tools = All;
        // Long entry / exit rules
        // Cond 1 - the price closes above the resistance line
        LongEntryCond1[index] = All.Cross(C, Res, index);
        // True while BarsSince reports 0, 1 or 2 for the last breakout bar, which gives a
        // three-value window.
        bool longEntryCond2 = tools.BarsSince(LongEntryCond1, index) <= 2;
        // Cond 3 - 2 bar price confirmation - PCL
        if (longEntryCond2 && PriceConfirmation == YesNo.Yes) {
            // Takes the High from the bar that ValueWhen selects with the predicate
            // "LongEntryCond1 is set there", so the level comes from a breakout bar.
            LongEntryCond3_PCL[index] = All.ValueWhen(H, index, 1, i => LongEntryCond1[i]);
        }
        // Evaluated on every bar, even with confirmation off, and then ignored in that case.
        bool longEntryCond3 = All.Cross(C, LongEntryCond3_PCL, index);
        // With confirmation on, both the window and the cross must hold on this same bar.
        LongSetup[index] = PriceConfirmation == YesNo.No ? LongEntryCond1[index] : longEntryCond2 && longEntryCond3;
        // Short entry / exit rules
        // Cond 1 - the price closes below the support line
        ShortEntryCond1[index] = All.Cross(Sup, C, index);
        // Same window test for the support breakout.
        bool shortEntryCond2 = tools.BarsSince(ShortEntryCond1, index) <= 2;
        // Cond 3 - 2 bar price confirmation - PCL
        if (shortEntryCond2 && PriceConfirmation == YesNo.Yes) {
            // Uses the Low of the selected breakout bar, mirroring the long side.
            ShortEntryCond3_PCL[index] = All.ValueWhen(L, index, 1, i => ShortEntryCond1[i]);
        }
        bool shortEntryCond3 = All.Cross(ShortEntryCond3_PCL, C, index);
        // Mirror of LongSetup with the support-side conditions.
        ShortSetup[index] = PriceConfirmation == YesNo.No? ShortEntryCond1[index]: shortEntryCond2 && shortEntryCond3;
        // Signals
        LongSignal[index] = SDS == AlertMethod.AlertForAllSignals ? LongSetup[index] : tools.SignalRemove(LongSetup, ShortSetup, index);
        // The ternary evaluates only the chosen branch, so SignalRemove runs only when SDS is not
        // AlertForAllSignals.
        ShortSignal[index] = SDS == AlertMethod.AlertForAllSignals? ShortSetup[index]: tools.SignalRemove(ShortSetup, LongSetup, index);
        SetBuySellTriggers(index);
    }

}

}
