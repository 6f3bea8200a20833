/*
 * Defines the remote entry point. It hands out the indicator and trading-system managers, compiles
 * a CodePackage into an IAlgorithmAdapter, publishes one to get CompilationResults, and can
 * reinitialize.
 */
using CompilationResults = SolnoTix.Algo.Core.CompilationResults;
using SolnoTix.Charts.Services.CodeRepository;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using CydaFen.DeveloperModule.Business.Remoting.Indicators;

namespace CydaFen.DeveloperModule.Business.Remoting {
    public interface IRemoteService {
       
        IIndicatorManager GetIndicatorManager();

       
        ITradingSystemManager GetTradingSystemManager();

      
        IAlgorithmAdapter Compile(CodePackage package);


        CompilationResults Publish(CodePackage package);

        void ReInitialize();
    }
}
