/*
 * Trades crosses between the Stochastic Momentum Index and its signal line. Both lines come from
 * one indicator built in OnInitialize from the four period parameters. A long signal is written on
 * a cross one way and a short on a cross the other way, with no setup filtering, and then
 * SetBuySellTriggers runs.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems {

[TradingSystem(
 "Stochastic Momentum Index Cross System",
 "{693F6EE6-CAAB-4F9F-9DBB-941CB13B7CFD}",
 Format = "Stochastic Momentum Index Cross System\r\nSMI (%lp%,%sm%,%dsmp%) = %SMI%, SMI Signal (%sig%) = %SMI_Sig%",
 IsOverlay = false,
 Description = @"
Overview

This trading system uses the Stochastic Momentum Index to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = SMI crosses above its Signal Line

Long Exit = SMI crosses below its Signal Line

Short Entry = SMI crosses below its Signal Line

Short Exit = SMI crosses above its Signal Line

")]
public class StochasticMomentumIndexCrossSystem : ExtendedTradingSystem {

    [Parameter("SMI Lookback Periods", ParameterType.Integer, DefaultValue = 13, MinValue = 1, MaxValue = 9999)]
    public int lp { get; set; }
    [Parameter("SMI Smoothing Periods", ParameterType.Integer, DefaultValue = 25, MinValue = 1, MaxValue = 9999)]
    public int sm { get; set; }
    [Parameter("SMI Double Smoothing Periods", ParameterType.Integer, DefaultValue = 2, MinValue = 1, MaxValue = 9999)]
    public int dsmp { get; set; }
    [Parameter("SMI Signal Line Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
    public int sig { get; set; }

    /// <summary>
    /// Both SMI getters read straight from _indicator, so they fail until OnInitialize has created
    /// it.
    /// </summary>
    [Output("SMI", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.LightBlue)]
    public IIndicatorDataSeries SMI { get { return _indicator.Smi; } }
    [Output("SMI Signal Line", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue)]
    public IIndicatorDataSeries SMI_Sig { get { return _indicator.SmiSig; } }
    [Output("SMI OverBought Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
    public IDataSeries SMI_OB { get; private set; }
    [Output("SMI OverSold Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
    public IDataSeries SMI_OS { get; private set; }

    [Output("SMI Zero Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Black)]
    public IDataSeries SMI_Zero { get; private set; }

    /// <summary>
    /// Private indicator instances
    /// </summary>

    StochasticMomentumIndexIndicator _indicator;

    /// <summary>
    /// Called to initialze the trading system.
    /// </summary>

    protected override void OnInitialize() {
        base.OnInitialize();

        _indicator = CreateIndicator<StochasticMomentumIndexIndicator>(i => {
            i.Sig = sig;
            i.Sm = sm;
            i.Dsmp = dsmp;
            i.Lp = lp;
        });

        // Fixed reference lines at +40, -40 and 0. They are only plotted, because OnCalculate
        // never reads them.
        SMI_OB = CreateConstantSeries(40);
        SMI_OS = CreateConstantSeries(-40);
        SMI_Zero = CreateConstantSeries(0);

    }

    /// <summary>
    /// Called for each bar index to calculate values for that index.
    /// </summary>
    /// <param name="index">Current bar index</param>

    protected override void OnCalculate(int index) {
        // Trading rules based on SMI crosses
        LongSignal[index] = All.Cross(SMI, SMI_Sig, index);
        // The same All.Cross call with the arguments swapped gives the opposite cross. There is no
        // SDS option here, so every cross in either direction becomes a signal.
        ShortSignal[index] = All.Cross(SMI_Sig, SMI, index);
        // Runs after both signals for this index are set.
        SetBuySellTriggers(index);
    }

}

}
