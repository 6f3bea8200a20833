/*
 * Describes one algorithm type by reading its attributes through reflection, on top of the name,
 * format and package data that AlgorithmInfo gathers. The protected constructor turns level-line
 * attributes, validator attributes and tagged properties into adapter arrays once, and later reads
 * come from those arrays. When an instance is passed, parameter values and output series are read
 * from it; with a null instance they stay null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Helpers;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Data;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace SolnoTix.Algo.Core.Adapters
{
    [Serializable]
    public class AlgorithmAdapter : AlgorithmInfo, IAlgorithmAdapter
    {
        public IEnumerable<IValidator> Validators { get; private set; }

        public Guid Id { get; protected set; }

        public string TypeName { get; private set; }

        public IParameter[] Parameters { get; protected set; }

        public IOutput[] Outputs { get; protected set; }

        public ILevelLine[] LevelLines { get; private set; }

        /// <summary>
        /// Largest value among BarsForward parameters that have a value, or 0 when none do: for
        /// values 5 and 10 it returns 10. A type-only adapter has null parameter values, so it gets
        /// 0.
        /// </summary>
        public int BarsForward
        {
            get
            {
                int[] result = Parameters.Where(e => e.Type == ParameterType.BarsForward && e.Value != null)
                    .Select(e => e.Value)
                    .Cast<int>()
                    .ToArray();

                return result.IsEmpty() ? 0 : result.Max(e => e);
            }
        }

        public IAlgorithm Algorithm { get; private set; }

        protected AlgorithmAdapter(
            Type type, 
            Guid id, 
            IAlgorithm algorithm,
            IChartLocalizationRegistry localizationRegistry)
            : base(type, localizationRegistry)

        {
            Algorithm = algorithm;
            Id = id;

            TypeName = type.AssemblyQualifiedName;

            // Each line's index is its position in the attribute sequence, starting at 0.
            LevelLines = type.GetAttributes<LevelLineAttribute>(true).Select((item, index) => new LevelLineAdapter(item, index)).ToArray<ILevelLine>();
            // Custom attributes on the type, inherited ones included, that implement IValidator.
            Validators = type.GetCustomAttributes(true).OfType<IValidator>().ToArray();
            Parameters = type.GetPropertyObject<ParameterAttribute, IParameter>(item => new ParameterAdapter(item, algorithm));
            Outputs = type.GetPropertyObject<OutputAttribute, IOutput>(item => new OutputAdapter(algorithm, item));
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
