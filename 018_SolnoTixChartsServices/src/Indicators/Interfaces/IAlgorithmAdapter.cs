/*
 * Metadata and the live algorithm that the runner and the charts read from an adapter.
 */
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Interfaces;
using System;
using System.Collections.Generic;

namespace SolnoTix.Charts.Services.Indicators.Interfaces
{
    public interface IAlgorithmAdapter
    {
        string NameKey { get; }
        Guid PackageId { get; }
        Guid Id { get; } 
        IEnumerable<IValidator> Validators { get; }       
        /// <summary>
        /// AlgorithmRunnerBase.Refresh selects the adapters to rebuild by this value.
        /// </summary>
        Guid TypeId { get; }
        string Name { get; }
        string Description { get; }
        string TypeName { get; }
        string Format { get; }
        bool IsOverlay { get; }
        IParameter[] Parameters { get; }
        IOutput[] Outputs { get; }
        ILevelLine[] LevelLines { get; }
        /// <summary>
        /// AlgorithmRunnerBase calculates indexes down to the negative of this value, past the last
        /// bar.
        /// </summary>
        int BarsForward { get; }
        bool IsSystem { get; }
        IAlgorithm Algorithm { get; }
    }
}
