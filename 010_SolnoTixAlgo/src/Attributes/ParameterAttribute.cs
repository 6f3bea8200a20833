using System;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ParameterAttribute : Attribute
    {
        public object DefaultValue { get; set; }

        public object MaxValue { get; set; }

        public object MinValue { get; set; }

        public string Name { get; private set; }

        public ParameterType Type { get; private set; }

        public bool IsReadOnly { get; set; }

        public int NumberDecimalDigits { get; set; }

        public int Order { get; set; }

        public ParameterAttribute(string name, ParameterType type) : this(name, type, 0)
        {
        }

        /// <summary>
        /// NumberDecimalDigits of -1 marks the setting as unset.
        /// </summary>
        public ParameterAttribute(string name, ParameterType type, int order)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            Name = name;
            Type = type;
            NumberDecimalDigits = -1;
            Order = order;
            // Bounds default to the full int range, so they are boxed ints even for Double
            // parameters.
            MaxValue = int.MaxValue;
            MinValue = int.MinValue;
        }
    }
}
