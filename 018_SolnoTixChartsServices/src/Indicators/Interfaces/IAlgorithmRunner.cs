/*
 * Declares the contract for running chart algorithms whose adapters are of type T over bar data.
 * It covers adding, updating, fetching, refreshing and removing adapters by Guid. It also covers
 * recalculating over all bars or for the latest bar state, and reporting failures through two
 * events. IIndicatorRunner and ITradingSystemRunner build on it for their adapter types.
 */
using System;
using System.Collections.Generic;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.Indicators.Implementations;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Charts.Services.Indicators.Interfaces
{
    public interface IAlgorithmRunner<T> : IDisposable
        where T : IAlgorithmAdapter
    {
        bool HasAlgorithm { get; }

        void RecalculateAll(IList<IDataBar> bars);

        void Recalculate(IList<IDataBar> bars, bool isBarOpened);

        IEnumerable<T> GetAllIndicators();

        T Add(Guid id, string typeName, IDictionary<string, object> propertyValues);

        T Update(Guid id, IDictionary<string, object> propertyValues);

        void Remove(T adapter);

        T Get(Guid id);

        T[] Refresh(T adapter);

        void Initialize(ITradingInfoUtility tradingInfoUtility, ITradingUtility tradingUtility);

        void ClearActiveSeries();

        event EventHandler<AlgorithmFailedEventArgs<string>> InitializationFailed;

        event EventHandler<AlgorithmFailedEventArgs<T>> CalculationFailed;
    }
}
