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

        /// <summary>
        /// The kind of editor the parameter gets. An attribute made with the name alone takes it
        /// from DefaultValue: an enum value gives Enumeration, a fractional number Double, anything
        /// else Integer.
        /// </summary>
        public ParameterType Type
        {
            get
            {
                if (!this._typeFromDefaultValue)
                    return this._type;

                if (DefaultValue is Enum)
                    return ParameterType.Enumeration;

                return DefaultValue is double || DefaultValue is float || DefaultValue is decimal
                    ? ParameterType.Double
                    : ParameterType.Integer;
            }
            private set { this._type = value; }
        }

        private ParameterType _type;

        private readonly bool _typeFromDefaultValue;

        public bool IsReadOnly { get; set; }

        public int NumberDecimalDigits { get; set; }

        public int Order { get; set; }

        /// <summary>
        /// A parameter whose type follows from its DefaultValue.
        /// </summary>
        public ParameterAttribute(string name) : this(name, ParameterType.Integer, 0)
        {
            this._typeFromDefaultValue = true;
        }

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
