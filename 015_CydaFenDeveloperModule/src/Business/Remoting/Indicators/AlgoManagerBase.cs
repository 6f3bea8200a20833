/*
 * Compiles user algorithm code into uniquely named assemblies in a private temporary folder and
 * turns compiled types into algorithm adapters. Subclasses choose which types count as algorithms,
 * how adapters are built and how results are analyzed. Compile rewrites the output path, compiles,
 * and on success runs Analyze; CreateAdapter then loads the assembly from the recorded path.
 * LoadAssemblies reloads the assemblies named by saved algorithm states and deletes every other
 * file in the folder. As a MarshalByRefObject with an unlimited lease, an instance can be used
 * across an application domain boundary without its proxy expiring.
 */
using IxneDor.Collections;
using IxneDor.Helpers;
using IxneDor.Logging;
using CydaFen.DeveloperModule.Business.Remoting.Indicators.DTO;
using System;
using System.CodeDom.Compiler;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Charts.Services.CodeRepository;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace CydaFen.DeveloperModule.Business.Remoting.Indicators
{
    public abstract class AlgoManagerBase : MarshalByRefObject, IAlgorithmManager
    {
        private readonly AppDomain _appDomain = AppDomain.CurrentDomain;
        /// <summary>
        /// Each instance gets a new random folder name; the folder is created on the first Compile.
        /// </summary>
        protected string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
        private readonly Compiler _compiler = new Compiler();
        protected readonly AlgoAnalyzer AlgoAnalyzer = new AlgoAnalyzer();

        public abstract bool HasAlgorithm { get; }

        public void RemoveUserAlgorithm(Guid id)
        {
            AlgoAnalyzer.RemoveUserAlgorithm(id);
        }

        public IAlgorithmAdapter CreateAdapter(CompilationResults res)
        {
            // Compile sets the output path only on success, so a failed result yields null without
            // loading anything.
            if (string.IsNullOrEmpty(res.OutputAssemblyPath)) return null;
            var assembly = Assembly.LoadFile(res.OutputAssemblyPath);
            var types = GetAlgorithms(assembly);
            if (types.IsEmpty()) return null;
            try
            {
                // Only the first algorithm type is used. An exception from the subclass's
                // CreateAdapter is added to the results as an error and null is returned, while
                // errors from loading the assembly are not caught here.
                return CreateAdapter(types.First());
            }
            catch (Exception e)
            {
                res.Add(InfoType.Error, e.ToString());
                return null;
            }

        }

        public abstract void Remove(Guid id);
        public abstract void Remove(Guid[] id);

        public CompilationResults Compile(CompilationParameters p)
        {
            if (!Directory.Exists(Path)) Directory.CreateDirectory(Path);
            // This changes the caller's parameter object: its output name becomes a full path in
            // the private folder, possibly with a version suffix.
            p.OutputAssembly = System.IO.Path.Combine(Path, GetUniqueAssemblyName(p.OutputAssembly));

            try
            {
                var result = _compiler.Compile(p);
                if (result.IsSuccess)
                {
                    result.OutputAssemblyPath = p.OutputAssembly;
                    try
                    {
                        // Analysis errors are added to the result as messages, so a successful
                        // compile is still returned.
                        Analyze(result, result.CompiledAssembly);
                    }
                    catch (Exception e)
                    {
                        result.Add(InfoType.Error, e.Message);
                    }

                }
                return result;
            }
            catch (InvalidOperationException ex)
            {
                // Only an InvalidOperationException from the compiler becomes an error result;
                // other exceptions propagate.
                return new CompilationResults(ex.Message);
            }
        }

        public void Publish(CompilationParameters p)
        {
            // Publish compiles with the parameters as given, with no renaming and no analysis, and
            // it discards the result.
            _compiler.Compile(p);
        }

        public override object InitializeLifetimeService()
        {
            // Returning null gives the remoted object an unlimited lease.
            return null;
        }

        protected abstract CompilationResults Analyze(CompilationResults res, Assembly assembly);

        protected void LoadAssemblies(IEnumerable<SolnoTix.Charts.Services.Indicators.DTO.AlgorithmState> states)
        {
            var packageNames = states.Select(e => TypeHelper.GetAssemblyName(e.TypeName)).Distinct().ToArray();

            foreach (var package in packageNames)
            {
                // The library assembly is loaded by name; every other one is expected as a file of
                // that name in the private folder.
                if (package == "SolnoTix.Algo")
                {
                    Assembly.Load(package);
                    continue;
                }
                Assembly.LoadFrom(System.IO.Path.Combine(Path, package));
            }

            if (Directory.Exists(Path))
            {
                foreach (var file in Directory.GetFiles(Path))
                {
                    // Files not named by any state are deleted after loading, leaving only the
                    // assemblies in use.
                    if (!packageNames.Contains(System.IO.Path.GetFileName(file)))
                    {
                        File.Delete(file);
                    }
                }
            }

        }

        protected abstract IAlgorithmAdapter CreateAdapter(Type type);

        private string GetUniqueAssemblyName(string name)
        {
            // With name "Ind" and loaded assemblies "Ind" and "Ind_2", the versions are 0 and 2,
            // the highest is 2, and the result is "Ind_3". Any loaded name that begins with name
            // counts, so a loaded "Indicator" alone gives "Ind_1".
            var assemblies = _appDomain.GetAssemblies()
                .Select(e => e.GetName().Name)
                .Where(e => e.StartsWith(name))
                .Select(GetVersion)
                .Distinct()
                .OrderByDescending(e => e)
                .ToArray();
            if (assemblies.Length > 0) return name + "_" + (assemblies[0] + 1);
            return name;
        }

        private static int GetVersion(string name)
        {
            // A name without an underscore is version 0, so the first rebuild gets the suffix _1.
            if (!name.Contains("_")) return 0;
            // The text after the last underscore is taken as the version; a non-numeric suffix
            // counts as version 0.
            int version;
            return int.TryParse(name.Substring(name.LastIndexOf('_') + 1), out version) ? version : 0;
        }

        protected class Logger : SolnoTix.Algo.Interfaces.IIndicatorLogger
        {
            /// <summary>
            /// Collects every exception reported through Error; Write discards messages.
            /// </summary>
            private List<Exception> Errors { get; set; }

            public Logger()
            {
                Errors = new List<Exception>();
            }
            public void Error(string actionName, Exception ex)
            {
                Errors.Add(ex);
            }

            public void Write(SolnoTix.Algo.Enums.MessageType type, string message)
            {

            }
        }

        /// <summary>
        /// Subclasses decide which types in a compiled assembly are algorithms; CreateAdapter uses
        /// only the first of them.
        /// </summary>
        protected abstract Type[] GetAlgorithms(Assembly assembly);
    }
}
