/*
 * Trades crosses between two T3 moving averages, each built from its own price, period, average
 * type and volume factor. On each bar, a long signal is written when the fast line crosses the
 * slow line one way and a short signal when it crosses the other way. Two trend triggers record
 * which line is currently on top. SetBuySellTriggers runs last.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems {

[TradingSystem(
 "T3 Moving Average Cross System",
 "{A47F00ED-0EBD-4CBC-91C7-3DC71E9B3EFC}",
 Format = "T3 Moving Average Cross System\r\nFast T3 MA (%ftPr%,%fttPr%,%ftmt%,%ftb%) = %FastT3Ma%\r\nSlow T3 MA (%stPr%,%sttPr%,%stmt%,%stb%) = %SlowT3Ma%",
 IsOverlay = true,
 Description = @"
Overview

This trading system uses fast and slow T3 Moving Averages to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Fast T3 MA crosses above Slow T3 MA

Long Exit = Fast T3 MA crosses below Slow T3 MA

Short Entry = Fast T3 MA crosses below Slow T3 MA

Short Exit = Fast T3 MA crosses above Slow T3 MA

")]
public class T3MovingAverageCrossSystem : ExtendedTradingSystem {

    [Parameter("Fast T3 Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
    public DataSeriesType ftPr { get; set; }
    [Parameter("Fast T3 Periods", ParameterType.Integer, DefaultValue = 5, MinValue = 1, MaxValue = 9999)]
    public int fttPr { get; set; }
    [Parameter("Fast T3 MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
    public MovingAverageType ftmt { get; set; }
    /// <summary>
    /// Passed to the indicator as B. The range is limited to 0 through 5, with the slow side given
    /// the same limits.
    /// </summary>
    [Parameter("Fast T3 Volume Factor", ParameterType.Double, DefaultValue = 0.7, MinValue = 0, MaxValue = 5)]
    public double ftb { get; set; }

    [Parameter("Slow T3 Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
    public DataSeriesType stPr { get; set; }
    [Parameter("Slow T3 Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
    public int sttPr { get; set; }
    [Parameter("Slow T3 MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
    public MovingAverageType stmt { get; set; }
    [Parameter("Slow T3 Volume Factor", ParameterType.Double, DefaultValue = 0.7, MinValue = 0, MaxValue = 5)]
    public double stb { get; set; }

    /// <summary>
    /// The output getters read the two indicators directly, so they are valid only after
    /// OnInitialize.
    /// </summary>
    [Output("Fast T3 MA", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
    public IIndicatorDataSeries FastT3Ma { get { return _fast.T3Ma; } }
    [Output("Slow T3 MA", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Red)]
    public IIndicatorDataSeries SlowT3Ma { get { return _slow.T3Ma; } }

    /// <summary>
    /// The trend triggers are plain state flags that are true on every bar where the condition
    /// holds, unlike the one-bar cross signals.
    /// </summary>
    [Trend(Symbol.ArrowUp, OutputColor.Blue)]
    [Trigger("T3 MA Long Trend")]
    public ITriggerDataSeries T3MaLongTrend { get; set; }
    [Trigger("T3 MA Short Trend")]
    [Trend(Symbol.ArrowDown, OutputColor.Red)]
    public ITriggerDataSeries T3MaShortTrend { get; set; }

    /// <summary>
    /// Private indicator instances
    /// </summary>

    T3MovingAverageIndicator _fast;
    T3MovingAverageIndicator _slow;

    /// <summary>
    /// Called to initialze the trading system.
    /// </summary>

    protected override void OnInitialize() {
        base.OnInitialize();

        // Two separate indicator instances, so the fast and slow settings never affect each other.
        _fast = CreateIndicator<T3MovingAverageIndicator>(p => {
            p.Price = ftPr;
            p.Tpr = fttPr;
            p.MaType = ftmt;
            p.B = ftb;
        });

        _slow = CreateIndicator<T3MovingAverageIndicator>(p => {
            p.Price = stPr;
            p.Tpr = sttPr;
            p.MaType = stmt;
            p.B = stb;
        });

    }

    /// <summary>
    /// Called for each bar index to calculate values for that index.
    /// </summary>
    /// <param name="index">Current bar index</param>

    protected override void OnCalculate(int index) {

        // Trading rules based on T3 MA Crosses
        LongSignal[index] = All.Cross(FastT3Ma, SlowT3Ma, index);
        // Swapping the arguments turns the long cross test into the short one.
        ShortSignal[index] = All.Cross(SlowT3Ma, FastT3Ma, index);
        // Example: fast 101.2 and slow 101.0 set the long trend and clear the short trend. Equal
        // values leave both false.
        T3MaLongTrend[index] = FastT3Ma[index] > SlowT3Ma[index];
        T3MaShortTrend[index] = FastT3Ma[index] < SlowT3Ma[index];
        SetBuySellTriggers(index);
    }

}

}
