/*
 * Base for indicators. The host calls SetUp to hand in a logger, a utility object and two
 * factories, then calls Initialize, then calls Calculate once per bar index. Initialize and
 * Calculate wrap the subclass hooks OnInitialize and OnCalculate, so an exception from a hook is
 * logged through Logger instead of thrown. Child indicators built through CreateIndicator are kept
 * in a list. For each index they are calculated before the parent's own hook, so their outputs are
 * ready when the parent reads them.
 */
using System;
using System.Collections.Generic;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo
{
    public abstract class Algorithm : IAlgorithm
    {
        #region Protected Properties
        protected IIndicatorLogger Logger { get; private set; }
        /// <summary>
        /// TradingInfo, Indicators, AnalysisTools, Logical, DataArray and MathUtility are narrower
        /// views of the same All object, so all of them stay null until SetUp runs.
        /// </summary>
        protected ITradingInfoUtility TradingInfo { get { return All; } }
        protected IIndicatorUtility Indicators { get { return All; } }
        protected IAnalysisToolsUtility AnalysisTools { get { return All; } }
        protected ILogicalUtility Logical { get { return All; } }
        protected IDataArrayUtility DataArray { get { return All; } }
        protected IAllUtility All { get; private set; }
        protected IMathUtility MathUtility { get { return All; } }

        private IAlgorithmFactory _indicatorFactory;
        private ISeriesFactory _seriesFactory;
        private readonly List<IAlgorithm> _childIndicators = new List<IAlgorithm>();

        #endregion

        #region Protected Methods
       
        #region IAlgorithm
        /// <summary>
        /// Every argument is checked before any is stored, so a null argument throws and leaves the
        /// algorithm unchanged. SetUp must run before Initialize and Calculate, because SafeExecute
        /// logs through Logger.
        /// </summary>
        void IAlgorithm.SetUp(IIndicatorLogger logger, IAllUtility allUtility, IAlgorithmFactory indicatorFactory, ISeriesFactory seriesFactory)
        {
            if (logger == null)
                throw new ArgumentNullException("logger");
            if (allUtility == null)
                throw new ArgumentNullException("allUtility");
            if (indicatorFactory == null)
                throw new ArgumentNullException("indicatorFactory");
            if (seriesFactory == null)
                throw new ArgumentNullException("seriesFactory");

            All = allUtility;
            Logger = logger;
            _indicatorFactory = indicatorFactory;
            _seriesFactory = seriesFactory;
        }

        void IAlgorithm.Initialize()
        {
            SafeExecute("OnInitialize", OnInitialize);
        }

        void IAlgorithm.Calculate(int index)
        {
            // Children run before OnCalculate. This loop sits outside SafeExecute, so an exception
            // from a child ends the loop and skips this algorithm's own hook for that index.
            _childIndicators.ForEach(e => e.Calculate(index));
            SafeExecute("OnCalculate", () => OnCalculate(index));
        }

        IEnumerable<IAlgorithm> IAlgorithm.ChildIndicators
        {
            get { return _childIndicators; }
        }
        #endregion

        protected virtual void OnInitialize()
        {
        }

        protected virtual void OnCalculate(int index)
        {
        }
        #endregion

        #region Protected Methods
        protected double If(bool condition, double trueValue, double falseValue)
        {
            if (condition)
                return trueValue;
            return falseValue;
        }

        protected bool If(bool condition, bool trueValue, bool falseValue)
        {
            if (condition)
                return trueValue;
            return falseValue;
        }

        protected double If(double condition, double trueValue, double falseValue)
        {
            return Logical.If(condition, trueValue, falseValue);
        }

        protected IDataSeries CreateSeries(DataSeriesType type)
        {
            return _seriesFactory.CreateBarDataSeries(this, type);
        }

        protected IDataSeries CreateConstantSeries(double value)
        {
            return _seriesFactory.CreateConstantSeries(value);
        }

        /// <summary>
        /// The child joins the list before setup runs and is initialized only after setup, so
        /// parameters set in setup are already in place when its OnInitialize reads them.
        /// </summary>
        protected T CreateIndicator<T>(Action<T> setup = null)
            where T : class, IAlgorithm, new()
        {
            T indicator = (T)_indicatorFactory.Create(typeof (T));
            _childIndicators.Add(indicator);

            if (setup != null)
                setup(indicator);

            indicator.Initialize();
            return indicator;
        }
        #endregion

        #region Private Methods

        private void SafeExecute(string actionName, Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                Logger.Error(actionName, exception);
            }
        }
        #endregion
    }
}
