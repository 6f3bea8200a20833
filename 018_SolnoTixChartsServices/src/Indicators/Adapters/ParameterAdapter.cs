/*
 * Presents a property marked with ParameterAttribute as an IParameter. Name, order, type, decimal
 * digits, range, default and the read-only flag come from the attribute. Value instead reads the
 * property live from the algorithm instance given at construction, so it reflects later changes to
 * that instance.
 */
using System.ComponentModel;
using System.Reflection;
using IxneDor.Helpers;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace SolnoTix.Charts.Services.Indicators.Adapters {
    public class ParameterAdapter : PropertyAdapter<ParameterAttribute>, IParameter {
        private readonly IAlgorithm _indicator;

        #region Implementation of IParameter

        public string Name {
            get { return Attribute.Name; }
        }

        public int Order {
            get { return Attribute.Order; }
        }

        public ParameterType Type {
            get { return Attribute.Type; }
        }

        public int NumberDecimalDigits {
            get { return Attribute.NumberDecimalDigits; }
        }

        public object MinValue {
            get { return Attribute.MinValue; }
        }

        public object MaxValue {
            get { return Attribute.MaxValue; }
        }

        public object DefaultValue {
            get { return Attribute.DefaultValue; }
        }

        /// <summary>
        /// Reads through reflection on each access; with no instance it is null, and
        /// AlgorithmAdapter.BarsForward skips such parameters.
        /// </summary>
        public object Value {
            get { return _indicator != null ? Property.GetValue(_indicator, null) : null; }
        }

        public bool IsReadOnly {
            get { return Attribute.IsReadOnly; }
        }

        #endregion

        /// <summary>
        /// The instance is optional; every other member works from the attribute alone.
        /// </summary>
        public ParameterAdapter(PropertyInfo property, IAlgorithm indicator = null)
            : base(property) {
            _indicator = indicator;
        }
    }
}
