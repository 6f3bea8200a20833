// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the operator-value filter.
namespace Telerik.Windows.Data
{
    using System;
    using System.Collections;

    /// <summary>
    /// Compares a value of the items with Value by Operator.
    /// </summary>
    public class OperatorValueFilterDescriptorBase
    {
        /// <summary>
        /// The value of a filter that has none.
        /// </summary>
        public static readonly object UnsetValue = new object();

        /// <summary>
        /// The operator.
        /// </summary>
        public FilterOperator Operator { get; set; } = FilterOperator.IsEqualTo;

        /// <summary>
        /// The value compared with.
        /// </summary>
        public object Value { get; set; } = UnsetValue;

        /// <summary>
        /// Whether text compares case-sensitively.
        /// </summary>
        public bool IsCaseSensitive { get; set; }

        /// <summary>
        /// Whether the filter has a value or an operator that needs none.
        /// </summary>
        public bool IsActive => !Equals(this.Value, UnsetValue) || this.Operator == FilterOperator.IsNull || this.Operator == FilterOperator.IsNotNull || this.Operator == FilterOperator.IsEmpty || this.Operator == FilterOperator.IsNotEmpty;

        /// <summary>
        /// Whether a value passes the filter.
        /// </summary>
        public bool Matches(object value)
        {
            var text = value?.ToString() ?? string.Empty;
            var wanted = Equals(this.Value, UnsetValue) ? string.Empty : this.Value?.ToString() ?? string.Empty;
            var comparison = this.IsCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            switch (this.Operator)
            {
                case FilterOperator.IsNull: return value == null;
                case FilterOperator.IsNotNull: return value != null;
                case FilterOperator.IsEmpty: return text.Length == 0;
                case FilterOperator.IsNotEmpty: return text.Length > 0;
                case FilterOperator.StartsWith: return text.StartsWith(wanted, comparison);
                case FilterOperator.EndsWith: return text.EndsWith(wanted, comparison);
                case FilterOperator.Contains: return text.IndexOf(wanted, comparison) >= 0;
                case FilterOperator.DoesNotContain: return text.IndexOf(wanted, comparison) < 0;
                case FilterOperator.IsContainedIn: return wanted.IndexOf(text, comparison) >= 0;
                case FilterOperator.IsNotContainedIn: return wanted.IndexOf(text, comparison) < 0;
            }

            int order;
            try
            {
                order = value is IComparable comparable && !Equals(this.Value, UnsetValue) && this.Value != null
                    ? comparable.CompareTo(Convert.ChangeType(this.Value, value.GetType()))
                    : string.Compare(text, wanted, comparison);
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is ArgumentException)
            {
                order = string.Compare(text, wanted, comparison);
            }

            switch (this.Operator)
            {
                case FilterOperator.IsLessThan: return order < 0;
                case FilterOperator.IsLessThanOrEqualTo: return order <= 0;
                case FilterOperator.IsNotEqualTo: return order != 0;
                case FilterOperator.IsGreaterThanOrEqualTo: return order >= 0;
                case FilterOperator.IsGreaterThan: return order > 0;
                default: return order == 0;
            }
        }
    }
}
