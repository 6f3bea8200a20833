/*
 * Declares an order description and a trading-system runner. The runner adds state save and
 * restore, orders to submit, and alerts paired with their adapter, which can be set per Guid.
 */
using System;
using IxneDor.Algo.Interfaces;

namespace SolnoTix.Charts.Services.Indicators.Interfaces
{
    public interface ITradingSystemOrder
    {
        decimal Amount { get; }

        bool IsBuy { get; }

        bool IsOpen { get; }

        bool Hedge { get; }

        Guid TradingSystemId { get; }

        Guid TradingSystemTypeId { get; }
    }

    public interface ITradingSystemRunner : IAlgorithmRunner<Algo.Core.Interfaces.ITradingSystemAdapter>, IDisposable
    {
        DTO.TradingSystemState[] GetState();

        void RestoreState(DTO.TradingSystemState[] states);

        ITradingSystemOrder[] GetOrdersToSubmit();

        Tuple<Algo.Core.Interfaces.IAlert, Algo.Core.Interfaces.ITradingSystemAdapter>[] GetAlerts();

        void SetAlerts(Guid id, Algo.Core.Interfaces.IAlert[] alerts);
    }
}
