/*
 * Mirrors the indicator manager for trading systems. It adds, recalculates, refreshes and looks
 * them up by id, snapshots and restores through GetState and RestoreState, and attaches alerts to
 * one id with SetAlerts.
 */
using System;
using System.Collections.Generic;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using CydaFen.DeveloperModule.Business.Remoting.Indicators.DTO;

namespace CydaFen.DeveloperModule.Business.Remoting.Indicators {
    
    public interface ITradingSystemManager : IAlgorithmManager
    {
        ITradingSystemAdapter[] TradingSystems { set; }
       
        TradingSystemAdapterDto Add(Guid id, string typeName, IDictionary<string, object> propertyValues);

        /// <summary>
        /// Unlike the indicator manager's Recalculate, this one takes no symbol digit count.
        /// </summary>
        TradingSystemOutputsState[] Recalculate(IList<IDataBar> bars, Guid[] indicatorsIds);

        TradingSystemAdapterDto Get(Guid id);

        TradingSystemAdapterDto[] Refresh(ITradingSystemAdapter adapter);

        TradingSystemManagerState GetState();
        
        void RestoreState(TradingSystemManagerState state);

        void SetAlerts(Guid id, IAlert[] alerts);
    }
}
