/*
 * Checks the indicator or trading-system types in a compiled assembly and reports its findings to
 * an information sink. For each type it warns about an attribute of the wrong kind and about
 * misplaced property attributes, and for trading systems it also checks output names. It then
 * looks for duplicate names and ids against the other types in the same assembly, against the
 * existing adapters it is given, and against earlier analysed assemblies. The attributes found are
 * kept per package id in _compiledSystems, so later analyses compare against them until
 * RemoveUserAlgorithm drops that package. _sink and _hasErrors are reset at the start of each
 * analysis and used by every helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using IxneDor.Algo.Interfaces;
using IxneDor.Collections;
using IxneDor.Helpers;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Data;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Core
{
    public class AlgoAnalyzer : IAlgoAnalyzer
    {
        private const string IndicatorAlreadyExists = "Indicator with name '{0}' already exists.";
        private const string IndicatorGuidAlreadyExists = "Indicator with guid '{0}' already exists.";
        private const string TradingSystemAlreadyExists = "Trading system with name '{0}' already exists.";
        private const string TradingSystemGuidAlreadyExists = "Trading system with guid '{0}' already exists.";

        /// <summary>
        /// Maps a package id to the algorithm attributes found in that assembly when it was last
        /// analysed.
        /// </summary>
        private readonly Dictionary<Guid, AlgorithmAttribute[]> _compiledSystems = new Dictionary<Guid, AlgorithmAttribute[]>();
        private IInformationSink _sink;
        /// <summary>
        /// Set by AddError and read for the closing "failure"/"succeeded" line.
        /// </summary>
        private bool _hasErrors;

        private class AlgoInfo
        {
            public Type AlgoType { get; set; }

            public AlgorithmAttribute Attribute { get; set; }
        }

        /// <summary>
        /// After removal, that package's algorithms no longer count as duplicates in later
        /// analyses.
        /// </summary>
        public void RemoveUserAlgorithm(Guid id)
        {
            if (_compiledSystems.ContainsKey(id))
            {
                _compiledSystems.Remove(id);
            }
        }

        public void AnalyzeIndicators(IInformationSink sink, Assembly assembly, IAlgorithmAdapter[] existsIndicators)
        {
            AnalyzeAlgorithms(typeof(Indicator), sink, assembly, existsIndicators);
        }

        public void AnalyzeTradingSystems(IInformationSink sink, Assembly assembly, IAlgorithmAdapter[] existsTradingSystems)
        {
            AnalyzeAlgorithms(typeof(TradingSystem), sink, assembly, existsTradingSystems);
        }

        private void AnalyzeAlgorithms(Type algoType, IInformationSink sink, Assembly assembly, IAlgorithmAdapter[] existsAdapters)
        {
            var isIndicator = algoType == typeof(Indicator);
            var attrType = isIndicator ? typeof(IndicatorAttribute) : typeof(TradingSystemAttribute);

            _hasErrors = false;
            _sink = sink;

            _sink.Add(InfoType.Info, Environment.NewLine + "Analysis of assembly: " + assembly.FullName + Environment.NewLine);

            // The package id comes from the assembly-level GuidAttribute, which
            // CodePackage.GetAssemblyInfo adds to the compiled source.
            var packageId = new Guid(TypeHelper.GetAttribute<GuidAttribute>(assembly).Value);
            // Dropping the previous entry keeps a re-analysed package from clashing with its own
            // older attributes. It also lets the Add at the end succeed, since Dictionary.Add
            // throws on an existing key.
            if (_compiledSystems.ContainsKey(packageId))
            {
                _compiledSystems.Remove(packageId);
            }
            var algos = TypeHelper.GetTypes(assembly, algoType, attrType).Select(e => new AlgoInfo
                {
                    AlgoType = e,
                    Attribute = TypeHelper.GetAttribute(e, attrType) as AlgorithmAttribute,
                }).ToArray();

            // The attributes of all types found here form the comparison set within this assembly.
            var attributes = algos.Select(e => e.Attribute).Where(e => e != null).ToArray();

            var warnings = new List<string>();
            var errors = new List<string>();
            foreach (var algoInfo in algos)
            {
                _sink.Add(InfoType.Info, "Analyze: " + algoInfo.AlgoType.Name);

                AnalyzeAlgo(algoInfo.AlgoType, isIndicator);

                var attr = algoInfo.Attribute;
                // The current type's own attribute is excluded by reference, so two distinct types
                // with an equal name or id still flag each other.
                var except = attributes.Where(e => e != attr).ToArray();
                AnalyzeDuplication(attr, errors, warnings, except.Select(e => e.Name), except.Select(e => e.SystemId), isIndicator);
                
                // Adapters from this package or from any cached package are skipped, because the
                // next check compares against those packages' fresh attributes instead.
                var adapters = existsAdapters.Where(e => e.PackageId != packageId && _compiledSystems.All(c => c.Key != e.PackageId)).ToArray();
                AnalyzeDuplication(algoInfo.Attribute, errors, warnings, adapters.Select(e => e.Name), adapters.Select(e => e.TypeId), isIndicator);
                AnalyzeDuplication(algoInfo.Attribute, errors, warnings, 
                    _compiledSystems.SelectMany(e => e.Value.Select(x => x.Name)), 
                    _compiledSystems.SelectMany(e => e.Value.Select(x => x.SystemId)), 
                    isIndicator); 
            }

            // Distinct merges repeated messages into one. For example, if two types in the
            // assembly share a guid, both produce an identical message.
            warnings.Distinct().ForEach(AddWarning);
            errors.Distinct().ForEach(AddError);
            _sink.Add(InfoType.Info, string.Format("{2}{0}=============== Analize {1}", DateTime.Now, (_hasErrors ? "failure" : "succeeded"), Environment.NewLine));

            // The attributes are stored even when errors were found, so this package always takes
            // part in later duplicate checks.
            _compiledSystems.Add(packageId, attributes);
        }

        private void AnalyzeAlgo(Type algoType, bool isIndicator)
        {
            // Warns when an indicator carries the trading-system attribute, or a trading system
            // carries the indicator attribute. The returned flag is ignored.
            HasInvalidAttibute(algoType, isIndicator ? typeof(TradingSystemAttribute) : typeof(IndicatorAttribute));
            
            AnalyzeProperties(algoType);

            if (!isIndicator)
            {
                AnalyzeOutputs(algoType);
            }
        }

        /// <summary>
        /// Returns false and adds a warning when the member has the given attribute, otherwise
        /// returns true.
        /// </summary>
        private bool HasInvalidAttibute(MemberInfo memberInfo, Type atrType)
        {
            if (TypeHelper.GetAttribute(memberInfo, atrType) != null)
            {
                var text = GetText(memberInfo) + "  has invalid attribute " + atrType.Name;
                AddWarning(text);
                return false;
            }
            return true;
        }

        private void AddWarning(string text)
        {
            _sink.Add(InfoType.Warning, text);
        }

        private void AddError(string text)
        {
            _hasErrors = true;
            _sink.Add(InfoType.Error, text);
        }

        /// <summary>
        /// A guid clash is an error and fails the analysis through AddError later, while a name
        /// clash is only a warning.
        /// </summary>
        private static void AnalyzeDuplication(AlgorithmAttribute attr, ICollection<string> errors, ICollection<string> warnings, IEnumerable<string> algoNames, IEnumerable<Guid> algoIds, bool isIndicator)
        {
            if (algoIds.Contains(attr.SystemId))
            {
                errors.Add(string.Format(isIndicator ? IndicatorGuidAlreadyExists : TradingSystemGuidAlreadyExists, attr.SystemId));
            }

            if (algoNames.Contains(attr.Name))
            {
                warnings.Add(string.Format(isIndicator ? IndicatorAlreadyExists : TradingSystemAlreadyExists, attr.Name));
            }
        }

        /// <summary>
        /// Flags output properties whose OutputAttribute names coincide. For example, properties
        /// Fast and Slow both named "MA" give one error listing "Fast, Slow" with name MA.
        /// </summary>
        private void AnalyzeOutputs(Type indicator)
        {
            var dict = new Dictionary<string, string>();
            foreach (var p in indicator.GetProperties().Where(p => p.HasAttribute<OutputAttribute>()))
            {
                var output = p.GetAttribute<OutputAttribute>();

                if (output == null)
                {
                    continue;
                }
                dict.Add(p.Name, output.Name);
            }

            var groups = dict.GroupBy(s => s.Value).Where(e => e.Count() > 1).ToArray();
            if (!groups.Any())
            {
                return;
            }

            foreach (var group in groups)
            {
                var names = group.Select(e => e.Key);
                var error = string.Format("{0} has outputs {1} with equal name {2}", indicator.Name, string.Join(", ", names), group.Key);
                AddError(error);
            }
        }

        /// <summary>
        /// Warns about highlight, graphics and trend attributes on indicator series properties, and
        /// about output attributes on trigger series properties. Only properties typed exactly as
        /// these interfaces are checked.
        /// </summary>
        private void AnalyzeProperties(Type indicator)
        {
            var props = indicator.GetProperties();

            foreach (var prop in props.Where(p => p.PropertyType == typeof(IIndicatorDataSeries)))
            {
                HasInvalidAttibute(prop, typeof(HighlightAttribute));
                HasInvalidAttibute(prop, typeof(GraphicsAttribute));
                HasInvalidAttibute(prop, typeof(TrendAttribute));
            }

            foreach (var prop in props.Where(p => p.PropertyType == typeof(ITriggerDataSeries)))
            {
                HasInvalidAttibute(prop, typeof(OutputAttribute));
            }
        }

        private string GetText(MemberInfo memberInfo)
        {
            // Types are reported as "Class", giving text such as "Class MyIndicator  has invalid
            // attribute ..."; other members use their member kind, such as "Property".
            var memberType = memberInfo.MemberType == MemberTypes.TypeInfo ? "Class" : memberInfo.MemberType.ToString();
            return memberType + " " + memberInfo.Name;
        }
    }
}
