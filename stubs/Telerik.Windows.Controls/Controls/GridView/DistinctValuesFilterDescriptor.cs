// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the distinct values filter.
namespace Telerik.Windows.Controls.GridView
{
    using System.Collections.Generic;
    using Telerik.Windows.Data;

    /// <summary>
    /// Lets through the items whose value is one of the listed values.
    /// </summary>
    public class DistinctValuesFilterDescriptor
    {
        private readonly List<object> values = new List<object>();

        /// <summary>
        /// The values let through.
        /// </summary>
        public IEnumerable<object> DistinctValues => this.values;

        /// <summary>
        /// How a value is compared with the listed ones.
        /// </summary>
        public FilterOperator DistinctValuesComparisonOperator { get; set; } = FilterOperator.IsEqualTo;

        /// <summary>
        /// Whether any value is listed.
        /// </summary>
        public bool IsActive => this.values.Count > 0;

        /// <summary>
        /// Lists a value.
        /// </summary>
        public void AddDistinctValue(object value) => this.values.Add(value);

        /// <summary>
        /// Empties the list.
        /// </summary>
        public void Clear() => this.values.Clear();
    }
}
