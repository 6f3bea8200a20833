/*
 * Extends the shared algorithm manager with indicator calls: adding one by type name and property
 * values, recalculating selected ids over bars with a symbol's digit count, refreshing from an
 * adapter, and lookup by id.
 */
using System;
using System.Collections.Generic;
using IxneDor.Algo.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Algo.Core.Interfaces;
using CydaFen.DeveloperModule.Business.Remoting.Indicators.DTO;

namespace CydaFen.DeveloperModule.Business.Remoting.Indicators {
    
    public interface IIndicatorManager : IAlgorithmManager
    {
        /// <summary>
        /// The setter is write-only, so the assigned adapters can't be read back through this
        /// interface.
        /// </summary>
        IIndicatorAdapter[] Indicators { set; }
     
        IndicatorAdapterDto Add(Guid id, string typeName, IDictionary<string, object> propertyValues);

        IndicatorOuputsState[] Recalculate(IList<IDataBar> bars, Guid[] indicatorsIds, int symbolDigits);

        IndicatorAdapterDto[] Refresh(IIndicatorAdapter adapter);

        IndicatorManagerState GetState();
  
        void RestoreState(IndicatorManagerState state);

        IndicatorAdapterDto Get(Guid id);
    }
}
