/*
 * Combines two moving averages, an RSI and a MACD into a summed per-bar vote for each direction,
 * and raises a setup when that sum crosses a constant line. OnInitialize creates the four
 * indicators and the constant lines. For each bar, OnCalculate scores three comparisons per side
 * and adds them into LongEntryCond and ShortEntryCond. It tests each sum against the 2.5 line,
 * shapes the setups into signals according to SDS and ends with SetBuySellTriggers. A validator
 * attribute attached to the class rejects settings whose fast periods are not shorter than their
 * slow periods.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem(
        "Complex Trend System #1 (Fast MA / Slow MA / RSI / MACD)",
        "{7FEE667D-7371-4CEC-91F5-CBF6C9A2BB1C}",
        Format =
            "Complex Trend System #1 (Fast MA / Slow MA / RSI / MACD)\r\nFast MA = %FastMa%, Slow MA = %SlowMa%, RSI = %RSIndex%\r\nMACD  = %Fast%, %Signal%, %OsMa%\r\n",
        IsOverlay = true,
        Description =
            @"
Overview

This trading system uses Fast and Slow Moving Averages, the Relative Strength Index (RSI), and the Moving Average Convergence Divergence (MACD) indicators to generate signals for potential trading opportunities.

The signals are generated using the following logic:

A Long Signal is generated for the first bar when all of the following conditions become true:
- Fast Moving Average is greater than Slow Moving Average
- RSI is greater than 50, and
- MACD Fast Line is greater than MACD Signal Line

A Short Signal is generated for the first bar when all of the following conditions become true:
- Fast Moving Average is less than Slow Moving Average
- RSI is less than 50, and
- MACD Fast Line is less than MACD Signal Line

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.
		
"
    )]
    [ComplexTrendSystem1Validator]
    public class ComplexTrendSystem1 : ExtendedTradingSystem
    {
        #region Private Fields

        // Each indicator field is assigned in OnInitialize and read through the output properties,
        // so those outputs throw if read before initialization.
        private RelativeStrengthIndexIndicator _rsiIndicator;

        private MovingAverageIndicator _fastIndicator;

        private MovingAverageIndicator _slowIndicator;

        // The constant 2.5 line, set in OnInitialize. It carries no Output attribute and serves
        // only as the threshold both entry sums are crossed against.
        private IDataSeries EntryCondLevel;

        private MovingAverageConvergenceDivergenceIndicator _macdIndicator;

        #endregion Private Fields

        #region Public Properties

        // Defaults to AlwaysInTheMarket, unlike the CCI cross system, so by default the setups
        // pass through SignalRemove rather than straight into the signals.
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlwaysInTheMarket)]
        public SignalMethod SDS { get; set; }

        [Parameter("Fast MA Period", ParameterType.Integer, DefaultValue = 5, MinValue = 1)]
        public int FastPeriod { get; set; }

        [Parameter("Fast MA Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType FastPriceType { get; set; }

        [Parameter("Fast MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType FastMAType { get; set; }

        [Parameter("Slow MA Period", ParameterType.Integer, DefaultValue = 10, MinValue = 1)]
        public int SlowPeriod { get; set; }

        [Parameter("Slow MA Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType SlowPriceType { get; set; }

        [Parameter("Slow MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType SlowMAType { get; set; }

        [Parameter("RSI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType RsiPriceType { get; set; }

        [Parameter("RSI Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1)]
        public int RsiPeriod { get; set; }

        // The MACD has its own fast and slow settings, independent of the Fast/Slow MA pair above;
        // the validator checks each pair separately.
        [Parameter("MACD Fast MA Periods", ParameterType.Integer, DefaultValue = 12, MinValue = 1)]
        public int MacdFastPeriod { get; set; }

        [Parameter("MACD Fast MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType MacdFastPriceType { get; set; }

        [Parameter("MACD Fast MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType MacdFastMaType { get; set; }

        [Parameter("MACD Slow MA Periods", ParameterType.Integer, DefaultValue = 26, MinValue = 1)]
        public int MacdSlowPeriod { get; set; }

        [Parameter("MACD Slow MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType MacdSlowPriceType { get; set; }

        [Parameter("MACD Slow MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType MacdSlowMaType { get; set; }

        [Parameter("MACD Signal MA Periods", ParameterType.Integer, DefaultValue = 9, MinValue = 1)]
        public int MacdSignalPeriod { get; set; }

        [Parameter("MACD Signal MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType MacdSignalMaType { get; set; }

        [Output("Fast MA", Color = OutputColor.Blue, Thickness = 2, Style = LineStyle.Solid)]
        public IIndicatorDataSeries FastMa
        {
            get { return _fastIndicator.Result; }
        }

        [Output("Slow MA", Color = OutputColor.Red, Thickness = 2, Style = LineStyle.Solid)]
        public IIndicatorDataSeries SlowMa
        {
            get { return _slowIndicator.Result; }
        }

        // Fast, Signal and OsMA share GroupName FR2, and the RSI lines share FR1, which keeps the
        // two oscillator sets grouped apart from the ungrouped moving averages.
        [Output("Fast Line", Color = OutputColor.Blue, Thickness = 1, Style = LineStyle.Solid, GroupName = "FR2")]
        public IIndicatorDataSeries Fast
        {
            get { return _macdIndicator.Fast; }
        }

        [Output("Signal Line", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Solid, GroupName = "FR2")]
        public IIndicatorDataSeries Signal
        {
            get { return _macdIndicator.Signal; }
        }

        [Output("Histogram", Color = OutputColor.Aqua, Thickness = 1, Style = LineStyle.Histogram, GroupName = "FR2")]
        public IIndicatorDataSeries OsMA
        {
            get { return _macdIndicator.OsMA; }
        }


        [Output("RSI", Color = OutputColor.Aqua, Thickness = 2, Style = LineStyle.Solid, GroupName = "FR1")]
        public IIndicatorDataSeries RSIndex
        {
            get { return _rsiIndicator.RsIndex; }
        }

        [Output("RSI OB Level", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dash, GroupName = "FR1")]
        public IDataSeries RSIOBLevel { get; private set; }

        [Output("RSI Mid Level", Color = OutputColor.Grey, Thickness = 1, Style = LineStyle.Dash, GroupName = "FR1")]
        public IDataSeries RSIMidLevel { get; private set; }

        [Output("RSI OS Level", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dash, GroupName = "FR1")]
        public IDataSeries RSIOSLevel { get; private set; }

        [Trend(Symbol.ArrowUp, OutputColor.Blue)]
        [Trigger("Complex Long Trend")]
        public ITriggerDataSeries ComplexLongTrend { get; set; }

        [Trend(Symbol.ArrowDown, OutputColor.Red)]
        [Trigger("Complex Short Trend")]
        public ITriggerDataSeries ComplexShortTrend { get; set; }

        // The vote sums are kept as series because Cross is handed the whole series plus the
        // index, not a single value.
        public IIndicatorDataSeries ShortEntryCond { get; set; }

        public IIndicatorDataSeries LongEntryCond { get; set; }

        public ITriggerDataSeries ShortSetup { get; set; }

        public ITriggerDataSeries LongSetup { get; set; }

        #endregion Public Properties

        #region Override Methods

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _slowIndicator =
                CreateIndicator<MovingAverageIndicator>(
                    e =>
                    {
                        e.PriceType = SlowPriceType;
                        e.Period = SlowPeriod;
                        e.MAType = SlowMAType;
                    });

            _fastIndicator =
                CreateIndicator<MovingAverageIndicator>(
                    e =>
                    {
                        e.PriceType = FastPriceType;
                        e.Period = FastPeriod;
                        e.MAType = FastMAType;
                    });

            _rsiIndicator =
                CreateIndicator<RelativeStrengthIndexIndicator>(
                    e =>
                    {
                        e.Price = RsiPriceType;
                        e.Tpr = RsiPeriod;
                    });

            _macdIndicator =
                CreateIndicator<MovingAverageConvergenceDivergenceIndicator>(
                    e =>
                    {
                        e.FastMaType = MacdFastMaType;
                        e.FastPeriod = MacdFastPeriod;
                        e.FastPriceType = MacdFastPriceType;
                        e.SlowMaType = MacdSlowMaType;
                        e.SlowPeriod = MacdSlowPeriod;
                        e.SlowPriceType = MacdSlowPriceType;
                        e.SignalMaType = MacdSignalMaType;
                        e.SignalPeriod = MacdSignalPeriod;
                    });

            // 70 and 30 are drawn as reference bands only. OnCalculate compares RSI with the 50
            // mid line, so changing them does not alter any signal.
            RSIOBLevel = CreateConstantSeries(70);
            RSIOSLevel = CreateConstantSeries(30);
            RSIMidLevel = CreateConstantSeries(50);
            // 2.5 lies between 2 and 3. Counting each comparison as 0 or 1, the sum passes it only
            // when all three agree: 1+1+1 = 3 is above it, and 1+1+0 = 2 stays below.
            EntryCondLevel = CreateConstantSeries(2.5);
        }


        protected override void OnCalculate(int index)
        {

            // Each comparison yields a value that is added into the sum below and turned into a
            // bool for the trend series. The up and down sets are scored independently of each
            // other.
            var up1 = FastMa[index].Greater(SlowMa[index]);
            var up2 = RSIndex[index].Greater(RSIMidLevel[index]);
            var up3 = Fast[index].Greater(Signal[index]);
            // For example, fast MA above slow MA, RSI 55 over 50 and the MACD fast line below its
            // signal line give 1 + 1 + 0 = 2. That stays under 2.5, so no long setup on this bar.
            LongEntryCond[index] = up1 + up2 + up3;

            LongSetup[index] = All.Cross(LongEntryCond, EntryCondLevel, index);
            
            var down1 = FastMa[index].Less(SlowMa[index]);
            var down2 = RSIndex[index].Less(RSIMidLevel[index]);
            var down3 = Fast[index].Less(Signal[index]);
            ShortEntryCond[index] = down1 + down2 + down3;

            // Uses the same operand order as the long test, because both sums rise toward 3 when
            // their side agrees and so cross 2.5 in the same direction.
            ShortSetup[index] = All.Cross(ShortEntryCond, EntryCondLevel, index);
            
            // If is a plain method, so SignalRemove runs on every bar whatever SDS is. With
            // AlertForAll the setup goes straight through; otherwise SignalRemove receives this
            // side's setups first and the other side's second.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll,LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll,ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));
            // Computed from the current comparisons without Cross, so this is true on every bar
            // where all three hold. LongSetup, by contrast, depends on the crossing test.
            ComplexLongTrend[index] = up1.ToBool() && up2.ToBool() && up3.ToBool();
            ComplexShortTrend[index] = down1.ToBool() && down2.ToBool() && down3.ToBool();
            SetBuySellTriggers(index);
        }

        #endregion Override Methods
    }

    /// <summary>
    /// Validates ComplexTrendSystem1's parameters by name. It is attached as
    /// [ComplexTrendSystem1Validator], since C# lets an attribute be written without its Attribute
    /// suffix.
    /// </summary>
    public class ComplexTrendSystem1ValidatorAttribute : ValidatorAttribute
    {
        #region Protected Methods

        protected override void OnValidate()
        {
            // The keys are spelled like ComplexTrendSystem1's property names, so renaming those
            // properties means updating these strings. Equal periods fail as well: FastPeriod 10
            // with SlowPeriod 10 adds this error, while the defaults 5 and 10 pass.
            if (Get<int>("FastPeriod") >= Get<int>("SlowPeriod"))
            {
                AddError("InputError: \"Fast MA Periods\" cannot be greater than or equal to \"Slow MA Periods\"!");
            }

            // Checked independently of the first test, so both errors can be added in one
            // validation run. The defaults 12 and 26 pass.
            if (Get<int>("MacdFastPeriod") >= Get<int>("MacdSlowPeriod"))
            {
                AddError(
                    "InputError: \"MACD Fast MA Periods\" cannot be greater than or equal to \"MACD Slow MA Periods\"!");
            }
        }

        #endregion Protected Methods
    }
}
