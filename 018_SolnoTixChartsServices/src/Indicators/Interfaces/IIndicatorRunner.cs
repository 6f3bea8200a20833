/*
 * Extends the indicator runner contract with saving and restoring indicator state as DTO arrays.
 */
using System;
using IxneDor.Algo.Interfaces;

namespace SolnoTix.Charts.Services.Indicators.Interfaces
{
    public interface IIndicatorRunner : IAlgorithmRunner<Algo.Core.Interfaces.IIndicatorAdapter>, IDisposable
    {
        void RestoreState(DTO.IndicatorState[] indicators);

        DTO.IndicatorState[] GetState();
    }
}
