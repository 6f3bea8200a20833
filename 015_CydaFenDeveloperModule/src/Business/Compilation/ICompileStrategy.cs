/*
 * Defines per-package compile handling: removing a user algorithm by id, building an adapter from
 * a compiled assembly, and analyzing compilation results.
 */
using System;
using System.Reflection;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace CydaFen.DeveloperModule.Business.Compilation
{
    public interface ICompileStrategy
    {
        void RemoveUserAlgorithm(Guid id);
        IAlgorithmAdapter CreateAdapter(Assembly assembly);
        void Analyze(CompilationResults res);
    }
}
