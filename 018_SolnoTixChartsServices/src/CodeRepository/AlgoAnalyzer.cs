/*
 * Checks compiled user assemblies of indicator or trading-system types for misplaced attributes,
 * duplicate output names and clashes of names or Guids with other algorithms, and writes info,
 * warnings and errors into a CompilationResults. The two public Analyze methods pick the base type
 * and the attribute type, and AnalyzeAlgorithms then walks each matching type: it runs the
 * per-type checks in AnalyzeAlgo and compares the type's metadata against three sources. The _res
 * and _hasErrors fields are reset at the start of each run and shared by AddWarning and AddError,
 * so one analysis must finish before another starts on the same instance. After a run, the
 * package's metadata is kept in _compiledSystems under the assembly Guid, and later runs check
 * against it until RemoveUserAlgorithm drops it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using IxneDor.Collections;
using IxneDor.Helpers;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Core.Interfaces;
namespace SolnoTix.Charts.Services.CodeRepository
{
    public class AlgoAnalyzer
    {
        private const string IndicatorAlreadyExists = "Indicator with name '{0}' already exists.";
        private const string IndicatorGuidAlreadyExists = "Indicator with guid '{0}' already exists.";
        private const string TradingSystemAlreadyExists = "Trading system with name '{0}' already exists.";
        private const string TradingSystemGuidAlreadyExists = "Trading system with guid '{0}' already exists.";
        private CompilationResults _res;
        private bool _hasErrors;

        /// <summary>
        /// Maps a package Guid to the attributes of the algorithms found in that package on its
        /// last analysis; an entry is replaced when the same package is analyzed again.
        /// </summary>
        private readonly Dictionary<Guid, AlgorithmAttribute[]> _compiledSystems =
            new Dictionary<Guid, AlgorithmAttribute[]>();

        public void RemoveUserAlgorithm(Guid id)
        {
            if (_compiledSystems.ContainsKey(id))
                _compiledSystems.Remove(id);
        }

        public void AnalyzeIndicators(
            CompilationResults res,
            Assembly assembly,
            Indicators.Interfaces.IAlgorithmAdapter[] existsIndicators)
        {
            AnalyzeAlgorithms(typeof(Algo.Data.Indicator), res, assembly, existsIndicators);
        }

        public void AnalyzeTradingSystems(
            CompilationResults res,
            Assembly assembly,
            Indicators.Interfaces.IAlgorithmAdapter[] existsTradingSystems)
        {
            AnalyzeAlgorithms(typeof(Algo.Data.TradingSystem), res, assembly, existsTradingSystems);
        }

        private void AnalyzeAlgorithms(Type algoType, CompilationResults res, Assembly assembly,
            Indicators.Interfaces.IAlgorithmAdapter[] existsAdapters)
        {
            var isIndicator = algoType == typeof(Algo.Data.Indicator);

            var attrType = isIndicator
                ? typeof(IndicatorAttribute)
                : typeof(TradingSystemAttribute);

            _hasErrors = false;
            _res = res;

            _res.Add(InfoType.Info, Environment.NewLine + "Analysis of assembly: " + assembly.FullName + Environment.NewLine);

            // The package id comes from the assembly-level GuidAttribute, which
            // CompilationParameters.Create adds to the compiled source through AssemblyFormatter.
            var packageId = new Guid(assembly.GetAttribute<GuidAttribute>(false).Value);

            // The previous metadata of this package is dropped first, so that the third duplicate
            // check below does not compare the package against its own older version.
            if (_compiledSystems.ContainsKey(packageId))
                _compiledSystems.Remove(packageId);

            var algorithms = assembly.GetTypes(
                algoType,
                attrType)
                .Select(e => new
                             {
                                 AlgoType = e,
                                 Attribute = e.GetAttribute(attrType, false) as AlgorithmAttribute
                             })
                .ToArray();

            // Types whose attribute did not cast to AlgorithmAttribute are left out here, and this
            // array is what gets stored for the package at the end.
            var metadata = algorithms.Select(e => e.Attribute).Where(e => e != null).ToArray();

            foreach (var t in algorithms)
            {
                _res.Add(InfoType.Info, "Analyze: " + t.AlgoType.Name);

                AnalyzeAlgo(t.AlgoType, isIndicator);

                var attr = t.Attribute;
                var warnings = new List<string>();
                var errors = new List<string>();

                // Other algorithms in the same assembly, found by reference comparison so that
                // only the current attribute is excluded; two types sharing a Guid in one assembly
                // each report the other.
                var sameSystems =
                    metadata
                        .Where(e => !ReferenceEquals(e, attr))
                        .ToArray();

                AnalyzeDuplication(
                    attr,
                    errors,
                    warnings,
                    sameSystems.Select(e => e.Name),
                    sameSystems.Select(e => e.SystemId),
                    isIndicator);

                // Existing adapters from other packages, leaving out packages already held in
                // _compiledSystems, because the third check covers those.
                var existedIndicators = existsAdapters
                    .Where(e => e.PackageId != packageId && _compiledSystems.All(c => c.Key != e.PackageId))
                    .ToArray();

                AnalyzeDuplication(
                    attr,
                    errors,
                    warnings,
                    existedIndicators.Select(e => e.Name),
                    existedIndicators.Select(e => e.TypeId),
                    isIndicator);

                // Compares against every package analyzed earlier; the current package was removed
                // above, so it is not compared with itself.
                AnalyzeDuplication(
                    attr,
                    errors,
                    warnings,
                    _compiledSystems.SelectMany(e => e.Value.Select(x => x.Name)),
                    _compiledSystems.SelectMany(e => e.Value.Select(x => x.SystemId)),
                    isIndicator);

                // Distinct collapses identical messages from the three passes; for example, a Guid
                // that clashes both inside this assembly and with an earlier package yields one
                // error, not two.
                warnings.Distinct().ForEach(AddWarning);
                errors.Distinct().ForEach(AddError);
            }

            // The summary reads "failure" if AddError was called at any point during this run,
            // including from the output-name check.
            _res.Add(
                InfoType.Info,
                string.Format(
                    "{2}{0}=============== Analize {1}",
                    DateTime.Now,
                    _hasErrors ? "failure" : "succeeded",
                    Environment.NewLine));

            // The package is stored only after the loop, so its own entries are not part of
            // _compiledSystems while its types are checked; Add cannot hit an existing key because
            // that key was removed above.
            _compiledSystems.Add(packageId, metadata);
        }

        private void AnalyzeAlgo(Type algoType, bool isIndicator)
        {
            // An indicator that carries TradingSystemAttribute, or a trading system that carries
            // IndicatorAttribute, only gets a warning; the returned flag is not used.
            HasInvalidAttibute(algoType, isIndicator ? typeof(TradingSystemAttribute) : typeof(IndicatorAttribute));

            AnalyzeProperties(algoType);

            // The duplicate output-name check runs only for trading systems.
            if (!isIndicator)
                AnalyzeOutputs(algoType);
        }

        /// <summary>
        /// Adds a warning when the member carries the given attribute; it returns false in that
        /// case and true otherwise.
        /// </summary>
        private bool HasInvalidAttibute(MemberInfo memberInfo, Type atrType)
        {
            if (memberInfo.GetAttribute(atrType, false) != null)
            {
                AddWarning(string.Format("{0}  has invalid attribute {1}", GetText(memberInfo), atrType.Name));
                return false;
            }
            return true;
        }

        private void AddWarning(string text)
        {
            _res.Add(
                InfoType.Warning,
                text);
        }

        /// <summary>
        /// Setting _hasErrors here is what turns the run's summary line to "failure".
        /// </summary>
        private void AddError(string text)
        {
            _hasErrors = true;

            _res.Add(
                InfoType.Error,
                text);
        }

        /// <summary>
        /// A Guid clash is recorded as an error and a name clash only as a warning; one attribute
        /// can produce both.
        /// </summary>
        private static void AnalyzeDuplication(AlgorithmAttribute attr,
            ICollection<string> errors,
            ICollection<string> warnings,
            IEnumerable<string> algoNames,
            IEnumerable<Guid> algoIds,
            bool isIndicator)
        {
            if (algoIds.Contains(attr.SystemId))
            {
                errors.Add(string.Format(
                    isIndicator
                        ? IndicatorGuidAlreadyExists
                        : TradingSystemGuidAlreadyExists,
                    attr.SystemId));
            }

            if (algoNames.Contains(attr.Name))
            {
                warnings.Add(string.Format(
                    isIndicator
                        ? IndicatorAlreadyExists
                        : TradingSystemAlreadyExists,
                    attr.Name));
            }
        }

        /// <summary>
        /// Maps each [Output] property name to its output name, then reports every output name used
        /// more than once; for example, properties Fast and Slow both named "MA" give "X has
        /// outputs Fast, Slow with equal name MA".
        /// </summary>
        private void AnalyzeOutputs(Type indicator)
        {
            //  name, outputName, 
            var outputNames = new Dictionary<string, string>();
            foreach (var p in indicator.GetProperties().Where(p => p.HasAttribute<OutputAttribute>(false)))
            {
                var attr = p.GetAttribute<OutputAttribute>(false);

                if (attr != null)
                    outputNames.Add(p.Name, attr.Name);
            }

            var doubles = outputNames
                .GroupBy(s => s.Value)
                .Where(e => e.Count() > 1)
                .ToArray();

            if (!doubles.Any())
                return;

            foreach (var double1 in doubles)
            {
                var names = double1.Select(e => e.Key);

                var error = string.Format(
                    "{0} has outputs {1} with equal name {2}",
                    indicator.Name,
                    string.Join(", ", names),
                    double1.Key);

                AddError(error);
            }
        }

        /// <summary>
        /// Properties typed exactly IIndicatorDataSeries must not carry Highlight, Graphics or
        /// Trend attributes, and properties typed ITriggerDataSeries must not carry Output; derived
        /// property types do not match these equality tests.
        /// </summary>
        private void AnalyzeProperties(
            Type indicator)
        {
            var properties = indicator.GetProperties();
            foreach (var prop in properties.Where(p => p.PropertyType == typeof(Algo.Interfaces.IIndicatorDataSeries)))
            {
                HasInvalidAttibute(prop, typeof(HighlightAttribute));
                HasInvalidAttibute(prop, typeof(GraphicsAttribute));
                HasInvalidAttibute(prop, typeof(TrendAttribute));
            }

            foreach (var prop in properties.Where(p => p.PropertyType == typeof(Algo.Interfaces.ITriggerDataSeries)))
            {
                HasInvalidAttibute(prop, typeof(OutputAttribute));
            }
        }

        private string GetText(MemberInfo memberInfo)
        {
            // A top-level type gives text such as "Class Foo", and a property gives "Property
            // Bar".
            return (memberInfo.MemberType == MemberTypes.TypeInfo ? "Class" : memberInfo.MemberType.ToString()) + " " + memberInfo.Name;
        }
    }
}
