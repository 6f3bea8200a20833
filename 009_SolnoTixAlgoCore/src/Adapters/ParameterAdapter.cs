/*
 * Describes one tagged parameter property. Limits, default, type and display settings come from
 * its ParameterAttribute, while Value reads the property from the algorithm instance on each
 * access.
 */
using System.Reflection;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Core.Adapters
{
    public class ParameterAdapter : PropertyAdapter<ParameterAttribute>, IParameter
    {
        private readonly IAlgorithm _indicator;

        public string Name { get { return Attribute.Name; } }

        public int Order { get { return Attribute.Order; } }

        public ParameterType Type { get { return Attribute.Type; } }

        public int NumberDecimalDigits { get { return Attribute.NumberDecimalDigits; } }

        public object MinValue { get { return Attribute.MinValue; } }

        public object MaxValue { get { return Attribute.MaxValue; } }

        public object DefaultValue { get { return Attribute.DefaultValue; } }

        /// <summary>
        /// Null when the adapter has no instance, which is how AlgorithmAdapter.BarsForward skips
        /// the parameters of a type-only adapter. Otherwise it returns the property's current
        /// value, so later changes on the instance show up.
        /// </summary>
        public object Value
        {
            get
            {
                return _indicator == null
                    ? null
                    : Property.GetValue(_indicator, null);
            }
        }

        public bool IsReadOnly { get { return Attribute.IsReadOnly; } }

        public ParameterAdapter(PropertyInfo property, IAlgorithm indicator = null)
            : base(property)
        {
            _indicator = indicator;
        }
    }
}
