/*
 * Base class for indicators and trading systems. A host first passes in a utility object and two
 * factories through SetUp, then calls Initialize once, then calls Calculate for each bar index.
 * Subclasses override OnInitialize to create series and child indicators, and OnCalculate to write
 * their own values at an index. Child indicators made through CreateIndicator are kept in a list
 * and calculated before the parent at every index. Their outputs at that index are therefore ready
 * when the parent reads them. The helper properties expose the same utility object under narrower
 * interfaces.
 */
using System;
using System.Collections.Generic;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using IDataSeries = SolnoTix.Algo.Interfaces.IDataSeries;

namespace SolnoTix.Algo.Data
{
    public abstract class Algorithm : IAlgorithm
    {
        #region IAlgorithm Members

        /// <summary>
        /// SetUp must run before Initialize, because the CreateSeries, CreateConstantSeries and
        /// CreateIndicator calls made in OnInitialize use the factories stored here.
        /// </summary>
        public void SetUp(IAllUtility allUtility, IAlgorithmFactory indicatorFactory, ISeriesFactory seriesFactory)
        {
            All = allUtility;
            _indicatorFactory = indicatorFactory;
            _seriesFactory = seriesFactory;
        }

        public void Initialize()
        {
            OnInitialize();
        }

        public void Calculate(int index)
        {
            // Children run in the order they were created, and all of them run before this
            // object's OnCalculate, so a parent can read a child's output at the same index.
            _childIndicators.ForEach(e => e.Calculate(index));
            OnCalculate(index);
        }

        public IEnumerable<IAlgorithm> ChildIndicators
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

        protected ITradingInfoUtility TradingInfo
        {
            get { return All; }
        }

        protected IIndicatorUtility Indicators
        {
            get { return All; }
        }

        protected IAnalysisToolsUtility AnalysisTools
        {
            get { return All; }
        }

        protected ILogicalUtility Logical
        {
            get { return All; }
        }
        protected IDataArrayUtility DataArray
        {
            get { return All; }
        }

        /// <summary>
        /// Each narrower property returns this same object without a cast, which compiles only
        /// because IAllUtility inherits every one of those interfaces.
        /// </summary>
        protected IAllUtility All { get; private set; }

        protected double If(bool condition, double trueValue, double falseValue)
        {
            return condition ? trueValue : falseValue;
        }

        protected bool If(bool condition, bool trueValue, bool falseValue)
        {
            return condition ? trueValue : falseValue;
        }

        protected double If(double condition, double trueValue, double falseValue)
        {
            return Logical.If(condition, trueValue, falseValue);
        }

        protected IMathUtility MathUtility
        {
            get { return All; }
        }

        protected IDataSeries CreateSeries(DataSeriesType type)
        {
            return _seriesFactory.CreateBarDataSeries(this, type);
        }

        protected IDataSeries CreateConstantSeries(double value)
        {
            return _seriesFactory.CreateConstantSeries(value);
        }

        protected T CreateIndicator<T>(Action<T> setup = null) where T : class, IAlgorithm, new()
        {
            var newAlgo = (T) _indicatorFactory.Create(typeof (T));
            // The child is registered before setup and Initialize. Setup runs first so that
            // parameters such as a period are in place before the child's own OnInitialize builds
            // its series. Any indicators that child creates are added to the child's own list, not
            // to this one.
            _childIndicators.Add(newAlgo);
            setup?.Invoke(newAlgo);
            newAlgo.Initialize();
            return newAlgo;
        }

        private readonly List<IAlgorithm> _childIndicators = new List<IAlgorithm>();
        private IAlgorithmFactory _indicatorFactory;
        private ISeriesFactory _seriesFactory;
    }
}
