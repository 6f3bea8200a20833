/*
 * Gathers the indicator, analysis, array, math, logical, data and trading helpers behind a single
 * IAllUtility object, and forwards each call unchanged to the helper that owns it. The small
 * ValidationResult class collects error messages and counts as valid only while none were added.
 * AllUtility.Create builds the self-contained helpers itself, sharing one MathUtility, and takes
 * the data and trading helpers from the caller. Disposing the facade disposes every helper that
 * implements IDisposable, including those the caller supplied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Utilities
{
    /// <summary>
    /// Accumulates validation errors. There is no way to remove one, so once an instance is invalid
    /// it stays invalid.
    /// </summary>
    class ValidationResult : IValidationResult
    {
        public bool IsValid
        {
            // An instance with no errors, including a freshly created one, is valid.
            get { return _errors.Count == 0; }
        }

        public IEnumerable<string> Errors
        {
            // Returns the backing list itself, typed as a sequence, so errors added later also
            // appear in a sequence obtained earlier.
            get { return _errors; }
        }

        public void AddError(string message)
        {
            // Null messages are rejected, but empty and duplicate messages are stored as given,
            // and each one counts as an error.
            if (message == null) throw new ArgumentNullException("message");
            _errors.Add(message);
        }

        private readonly List<string> _errors = new List<string>();
    }

    public class AllUtility : IAllUtility
    {
        /// <summary>
        /// The eight helpers are stored as given, without null checks. A null helper fails only
        /// when a method that forwards to it is called.
        /// </summary>
        public AllUtility(IIndicatorUtility indicatorUtility, IAnalysisToolsUtility analysisToolsUtility, IDataArrayUtility dataArrayUtility, IMathUtility mathUtility, ILogicalUtility logicalUtility, IDataUtility dataUtility, ITradingInfoUtility tradingInfoUtility, ITradingUtility tradingUtility)
        {
            _tradingInfoUtility = tradingInfoUtility;
            _indicatorUtility = indicatorUtility;
            _analysisToolsUtility = analysisToolsUtility;
            _dataArrayUtility = dataArrayUtility;
            _mathUtility = mathUtility;
            _logicalUtility = logicalUtility;
            _dataUtility = dataUtility;
            _tradingUtility = tradingUtility;
        }

        public static IAllUtility Create(IDataUtility dataUtility, ITradingInfoUtility tradingInfoUtility, ITradingUtility tradingUtility)
        {
            // One MathUtility instance is passed to IndicatorUtility and also stored as the math
            // helper, so the indicator helper and the Sum, Cum and Div methods here hold the same
            // object.
            var mathUtility = new MathUtility();

            // Only the data, trading-info and trading helpers come from the caller. The rest are
            // created fresh on each call of Create.
            return new AllUtility(new IndicatorUtility(mathUtility), new AnalysisToolsUtility(), new DataArrayUtility(), mathUtility, new LogicalUtility(), dataUtility, tradingInfoUtility, tradingUtility);
        }

        /// <summary>
        /// Indicator methods take the bar index first and the series second, while the
        /// analysis-tool and math methods take the series first. Each method's parameter order
        /// follows the helper it forwards to.
        /// </summary>
        public double LinRegSlope(int barIndex, SolnoTix.Algo.Interfaces.IDataSeries series, int period)
        {
            return _indicatorUtility.LinRegSlope(barIndex, series, period);
        }
        public double VIDYA(int barIndex, SolnoTix.Algo.Interfaces.IDataSeries series, double r2Scale, int period)
        {
            return _indicatorUtility.VIDYA(barIndex, series, r2Scale, period);
        }
        /// <summary>
        /// The two four-argument VIDYA overloads differ only in the last parameter. An int argument
        /// such as 14 binds to this period overload, while a double such as 0.1 binds to the alpha
        /// overload below; writing 14.0 would select the alpha version.
        /// </summary>
        public double VIDYA(double baseValue, double price, double previousValue, int period)
        {
            return _indicatorUtility.VIDYA(baseValue, price, previousValue, period);
        }
        public double VIDYA(double baseValue, double price, double previousValue, double alpha)
        {
            return _indicatorUtility.VIDYA(baseValue, price, previousValue, alpha);
        }

        public double LinReg(int barIndex, SolnoTix.Algo.Interfaces.IDataSeries series, int period)
        {
            return _indicatorUtility.LinReg(barIndex, series, period);
        }
        public double LinReq(int barIndex, SolnoTix.Algo.Interfaces.IDataSeries series, int period, LinearRegressionType type)
        {
            return _indicatorUtility.LinReq(barIndex, series, period, type);
        }
        public double Roc(int barIndex, SolnoTix.Algo.Interfaces.IDataSeries series, int period, RocMode mode)
        {
            return _indicatorUtility.Roc(barIndex, series, period, mode);
        }
        /// <summary>
        /// The default Simple type is fixed into each caller at compile time, as with all C#
        /// optional parameters. Changing it here affects callers only after they are recompiled.
        /// </summary>
        public double StdDev(int barIndex, SolnoTix.Algo.Interfaces.IDataSeries series, int period, MovingAverageType maType = MovingAverageType.Simple)
        {
            return _indicatorUtility.StdDev(barIndex, series, period, maType);
        }
        /// <summary>
        /// SignalFlag and SignalRemove have overloads for plain and trigger series, chosen by the
        /// static types of the arguments. The SignalRemove pair also differ in result: a double for
        /// data series and a bool for trigger series.
        /// </summary>
        public bool SignalFlag(SolnoTix.Algo.Interfaces.IDataSeries series1, SolnoTix.Algo.Interfaces.IDataSeries series2, int index)
        {
            return _analysisToolsUtility.SignalFlag(series1, series2, index);
        }

        public bool SignalFlag(ITriggerDataSeries series1, ITriggerDataSeries series2, int index)
        {
            return _analysisToolsUtility.SignalFlag(series1, series2, index);
        }
        public double SignalRemove(SolnoTix.Algo.Interfaces.IDataSeries series1, SolnoTix.Algo.Interfaces.IDataSeries series2, int index)
        {
            return _analysisToolsUtility.SignalRemove(series1, series2, index);
        }
        public bool SignalRemove(ITriggerDataSeries series1, ITriggerDataSeries series2, int index)
        {
            return _analysisToolsUtility.SignalRemove(series1, series2, index);
        }
        public double HHV(SolnoTix.Algo.Interfaces.IDataSeries barSeries, int barIndex, int period)
        {
            return _analysisToolsUtility.HHV(barSeries, barIndex, period);
        }
        public bool Cross(SolnoTix.Algo.Interfaces.IDataSeries series1, SolnoTix.Algo.Interfaces.IDataSeries series2, int index)
        {
            return _analysisToolsUtility.Cross(series1, series2, index);
        }
        /// <summary>
        /// ignoreNulls defaults to false here and in MinPrice, whereas Sum below defaults ignoreNaN
        /// to true.
        /// </summary>
        public double MaxPrice(SolnoTix.Algo.Interfaces.IDataSeries barSeries, int barIndex, int period, bool ignoreNulls = false)
        {
            return _analysisToolsUtility.MaxPrice(barSeries, barIndex, period, ignoreNulls);
        }
        public double LLV(SolnoTix.Algo.Interfaces.IDataSeries barSeries, int barIndex, int period)
        {
            return _analysisToolsUtility.LLV(barSeries, barIndex, period);
        }
        public double MinPrice(SolnoTix.Algo.Interfaces.IDataSeries barSeries, int barIndex, int period, bool ignoreNulls = false)
        {
            return _analysisToolsUtility.MinPrice(barSeries, barIndex, period, ignoreNulls);
        }

        public double hhvbars(SolnoTix.Algo.Interfaces.IDataSeries barSeries, int barIndex, int period)
        {
            return _analysisToolsUtility.hhvbars(barSeries, barIndex, period);
        }

        public double llvbars(SolnoTix.Algo.Interfaces.IDataSeries barSeries, int barIndex, int period)
        {
            return _analysisToolsUtility.llvbars(barSeries, barIndex, period);
        }

        // Indicators
        public double Mov(int barIndex, SolnoTix.Algo.Interfaces.IDataSeries series, int period, MovingAverageType type)
        {
            return _indicatorUtility.Mov(barIndex, series, period, type);
        }
        public double Wilders(int barIndex, SolnoTix.Algo.Interfaces.IDataSeries series, int period)
        {
            return _indicatorUtility.Wilders(barIndex, series, period);
        }
        /// <summary>
        /// This Wilders overload returns nothing and passes calculatedValues to the helper, while
        /// the overload above returns the value directly. WellesWilders has the same pair, and its
        /// value-returning form takes the previous result as a number.
        /// </summary>
        public void Wilders(int barIndex, SolnoTix.Algo.Interfaces.IDataSeries series, SolnoTix.Algo.Interfaces.IIndicatorDataSeries calculatedValues, int period)
        {
            _indicatorUtility.Wilders(barIndex, series, calculatedValues, period);
        }
        public void WellesWilders(int barIndex, SolnoTix.Algo.Interfaces.IDataSeries series, SolnoTix.Algo.Interfaces.IIndicatorDataSeries calculatedValues, int period)
        {
            _indicatorUtility.WellesWilders(barIndex, series, calculatedValues, period);
        }

        public double WellesWilders(int barIndex, SolnoTix.Algo.Interfaces.IDataSeries series, double previousCalculated, int period)
        {
            return _indicatorUtility.WellesWilders(barIndex, series, previousCalculated, period);
        }

        public double BBandTop(int barIndex, SolnoTix.Algo.Interfaces.IDataSeries series, int period, MovingAverageType type, double deviation)
        {
            return _indicatorUtility.BBandTop(barIndex, series, period, type, deviation);
        }
        public double BBandBot(int barIndex, SolnoTix.Algo.Interfaces.IDataSeries series, int period, MovingAverageType type, double deviation)
        {
            return _indicatorUtility.BBandBot(barIndex, series, period, type, deviation);
        }
        public double BBands(int barIndex, SolnoTix.Algo.Interfaces.IDataSeries series, int period, MovingAverageType type, double deviation, int mode)
        {
            return _indicatorUtility.BBands(barIndex, series, period, type, deviation, mode);
        }
        public double CCI(int barIndex, SolnoTix.Algo.Interfaces.IDataSeries typicalPriceSeries, int period)
        {
            return _indicatorUtility.CCI(barIndex, typicalPriceSeries, period);
        }
        public double CMO(int barIndex, SolnoTix.Algo.Interfaces.IDataSeries series, int period)
        {
            return _indicatorUtility.CMO(barIndex, series, period);
        }

        public double Ref(SolnoTix.Algo.Interfaces.IDataSeries barSeries, int barIndex, int period)
        {
            return _analysisToolsUtility.Ref(barSeries, barIndex, period);
        }
        /// <summary>
        /// Unlike the value-returning Ref above, this overload takes no bar index and returns a
        /// whole series from the helper.
        /// </summary>
        public SolnoTix.Algo.Interfaces.IDataSeries Ref(SolnoTix.Algo.Interfaces.IDataSeries barSeries, int period)
        {
            return _analysisToolsUtility.Ref(barSeries, period);
        }

        public double ValueWhen(SolnoTix.Algo.Interfaces.IDataSeries barSeries, int barIndex, int number, Func<int, bool> condition)
        {
            return _analysisToolsUtility.ValueWhen(barSeries, barIndex, number, condition);
        }

        /// <summary>
        /// The two BarsSince overloads with conditions differ only in whether the condition takes
        /// an int or a double. Typing the lambda parameter explicitly, as in (int i) =&gt; ...,
        /// picks one of them. The trigger-series overload takes no condition.
        /// </summary>
        public double BarsSince(SolnoTix.Algo.Interfaces.IDataSeries barSeries, int barIndex, Func<int, bool> condition)
        {
            return _analysisToolsUtility.BarsSince(barSeries, barIndex, condition);
        }
        public double BarsSince(ITriggerDataSeries barSeries, int barIndex)
        {
            return _analysisToolsUtility.BarsSince(barSeries, barIndex);
        }
        public double BarsSince(SolnoTix.Algo.Interfaces.IDataSeries barSeries, int barIndex, Func<double, bool> condition)
        {
            return _analysisToolsUtility.BarsSince(barSeries, barIndex, condition);
        }

        public double HighestSince(SolnoTix.Algo.Interfaces.IDataSeries barSeries, int barIndex, int number, Func<int, bool> condition)
        {
            return _analysisToolsUtility.HighestSince(barSeries, barIndex, number, condition);
        }
        public double LowestSince(SolnoTix.Algo.Interfaces.IDataSeries barSeries, int barIndex, int number, Func<int, bool> condition)
        {
            return _analysisToolsUtility.LowestSince(barSeries, barIndex, number, condition);
        }

        // DataArrays

        public double IsNaN(double previous, double defaultValue)
        {
            return _dataArrayUtility.IsNaN(previous, defaultValue);
        }

        public double Prev(SolnoTix.Algo.Interfaces.IDataSeries series, int index, double defaultValue)
        {
            return _dataArrayUtility.Prev(series, index, defaultValue);
        }

        // Math utility
        public double Sum(SolnoTix.Algo.Interfaces.IDataSeries barSeries, int barIndex, int period, bool ignoreNaN = true)
        {
            return _mathUtility.Sum(barSeries, barIndex, period, ignoreNaN);
        }
        public double Cum(SolnoTix.Algo.Interfaces.IDataSeries barSeries, int barIndex)
        {
            return _mathUtility.Cum(barSeries, barIndex);
        }
        public double Div(double src, double dest)
        {
            return _mathUtility.Div(src, dest);
        }
        public double Int(double src)
        {
            return _mathUtility.Int(src);
        }

        public double Neg(double src)
        {
            return _mathUtility.Neg(src);
        }

        public bool IsPrimeNumer(long number)
        {
            return _mathUtility.IsPrimeNumer(number);
        }

        // logical utility
        public double If(double condition, double trueValue, double falseValue)
        {
            return _logicalUtility.If(condition, trueValue, falseValue);
        }

        // data
        public DateTime GetDate(int index)
        {
            return _dataUtility.GetDate(index);
        }
        /// <summary>
        /// Reads through to the data helper on every access; no value is cached here.
        /// </summary>
        public bool IsBarOpened { get { return _dataUtility.IsBarOpened; } }

        #region TradingUtility
        public int GetSellPositionCount()
        {
            return _tradingUtility.GetSellPositionCount();
        }

        public int GetBuyPositionCount()
        {
            return _tradingUtility.GetBuyPositionCount();
        }
        #endregion
        #region TradingInfoUtility
        public int SymbolDigits()
        {
            return _tradingInfoUtility.SymbolDigits();
        }
        public decimal SymbolPoint()
        {
            return _tradingInfoUtility.SymbolPoint();
        }
        #endregion
        #region Dispose
        /// <summary>
        /// The release work is in Dispose(bool). SuppressFinalize tells the runtime that no
        /// finalizer run is needed for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // A false argument returns without touching the helpers. With true, each helper that
            // implements IDisposable is disposed in turn, and the null-conditional call skips the
            // others.
            if (!disposing)
                return;

            (_tradingInfoUtility as IDisposable)?.Dispose();
            (_indicatorUtility as IDisposable)?.Dispose();
            (_analysisToolsUtility as IDisposable)?.Dispose();
            (_dataArrayUtility as IDisposable)?.Dispose();
            (_mathUtility as IDisposable)?.Dispose();
            (_logicalUtility as IDisposable)?.Dispose();
            (_dataUtility as IDisposable)?.Dispose();
            (_tradingUtility as IDisposable)?.Dispose();
        }
        #endregion
        /// <summary>
        /// These helper fields are assigned only in the constructor and then shared by every
        /// forwarding method. Dispose disposes the helpers but leaves these references set.
        /// </summary>
        private IIndicatorUtility _indicatorUtility;
        private IAnalysisToolsUtility _analysisToolsUtility;
        private IDataArrayUtility _dataArrayUtility;
        private ILogicalUtility _logicalUtility;
        private IDataUtility _dataUtility;
        private ITradingUtility _tradingUtility;
        private ITradingInfoUtility _tradingInfoUtility;
        private IMathUtility _mathUtility;
    }
}
