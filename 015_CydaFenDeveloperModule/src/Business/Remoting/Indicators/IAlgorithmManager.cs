/*
 * Declares the operations shared by the indicator and trading-system managers: compiling
 * parameters to CompilationResults, building an adapter from such results, publishing, and
 * removing algorithms by one id or by several.
 */
using System;
using SolnoTix.Algo.Core;
using SolnoTix.Charts.Services.CodeRepository;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace CydaFen.DeveloperModule.Business.Remoting.Indicators {
    
    public interface IAlgorithmManager
	{
        bool HasAlgorithm { get; }

        void Remove(Guid id);

        void Remove(Guid[] id);
        
        void RemoveUserAlgorithm(Guid id);
        
        IAlgorithmAdapter CreateAdapter(CompilationResults res);
       
        CompilationResults Compile(CompilationParameters parameters);
       
        void Publish(CompilationParameters p);
    }
}
