/*
 * Describes one algorithm type for the charts by reflection. On top of the attribute data from
 * AlgorithmInfo, it collects the type's level lines, validator attributes, parameter adapters and
 * output adapters. When an algorithm instance is passed, parameters read their live values from it
 * and outputs take its series. With a null instance, only the declared metadata is available, and
 * each parameter Value is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IxneDor.Collections;
using IxneDor.Helpers;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Charts.Services.Localization;
using Microsoft.Practices.Prism;
using Microsoft.Practices.ServiceLocation;

namespace SolnoTix.Charts.Services.Indicators.Adapters {
    [Serializable]
    public class AlgorithmAdapter : AlgorithmInfo, IAlgorithmInstance {
        public IEnumerable<IValidator> Validators { get; private set; }

        public Guid Id { get; protected set; }

        public string TypeName { get; private set; }

        public IParameter[] Parameters { get; protected set; }

        public IOutput[] Outputs { get; protected set; }

        public ILevelLine[] LevelLines { get; private set; }

        /// <summary>
        /// Takes the largest value among BarsForward-type parameters that currently have one, or 0
        /// if there are none; values 3 and 5 give 5.
        /// </summary>
        public int BarsForward {
            get {
                var barsForwards = Parameters.Where(e => e.Type == ParameterType.BarsForward && e.Value != null).Select(e => e.Value).Cast<int>().ToArray();

                return barsForwards.IsEmpty() ? 0 : barsForwards.Max(e => e);
            }
        }

        public IAlgorithm Algorithm { get; private set; }

        protected AlgorithmAdapter(Type type, Guid id, IAlgorithm algorithm, IChartLocalizationRegistry localizationRegistry)
            : base(type, localizationRegistry) {
            Algorithm = algorithm;
            Id = id;
            TypeName = type.AssemblyQualifiedName;

            // Each LevelLineAttribute gets its position in the returned sequence as its index, so
            // the first found is 0.
            LevelLines = type.GetAttributes<LevelLineAttribute>(true)
                            .Select((item, index) => (ILevelLine)new LevelLineAdapter(item, index))
                            .ToArray();

            // Any attribute on the type, including inherited ones, that implements IValidator is
            // kept as a validator.
            Validators = type.GetCustomAttributes(true).OfType<IValidator>().ToArray();

            // The algorithm is handed to every parameter adapter, so parameter values are read
            // from this instance rather than copied.
            Parameters = type.GetPropertyObject<ParameterAttribute, IParameter>(item => new ParameterAdapter(item, algorithm));

            // Outputs read their series from the same instance; a null algorithm leaves each
            // output's Series null.
            Outputs = type.GetPropertyObject<OutputAttribute, IOutput>(item => new OutputAdapter(algorithm, item));
        }

        public override string ToString() {
            return Name;
        }
    }
}
