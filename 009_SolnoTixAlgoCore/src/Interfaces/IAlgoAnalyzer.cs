/*
 * Contract for inspecting an assembly for indicators or trading systems, given the adapters
 * already known, and reporting through an information sink. It also removes a user algorithm by
 * id.
 */
using System;
using System.Reflection;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace SolnoTix.Algo.Core.Interfaces
{
    public interface IAlgoAnalyzer
    {
        void AnalyzeIndicators(IInformationSink sink, Assembly assembly, IAlgorithmAdapter[] existsIndicators);

        void AnalyzeTradingSystems(IInformationSink sink, Assembly assembly, IAlgorithmAdapter[] existsTradingSystems);

        void RemoveUserAlgorithm(Guid id);
    }
}
