// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the filter operators.
namespace Telerik.Windows.Data
{
    /// <summary>
    /// How a filter compares a value.
    /// </summary>
    public enum FilterOperator
    {
        /// <summary>
        /// Less than.
        /// </summary>
        IsLessThan,
        /// <summary>
        /// Less than or equal.
        /// </summary>
        IsLessThanOrEqualTo,
        /// <summary>
        /// Equal.
        /// </summary>
        IsEqualTo,
        /// <summary>
        /// Not equal.
        /// </summary>
        IsNotEqualTo,
        /// <summary>
        /// Greater than or equal.
        /// </summary>
        IsGreaterThanOrEqualTo,
        /// <summary>
        /// Greater than.
        /// </summary>
        IsGreaterThan,
        /// <summary>
        /// Starts with.
        /// </summary>
        StartsWith,
        /// <summary>
        /// Ends with.
        /// </summary>
        EndsWith,
        /// <summary>
        /// Contains.
        /// </summary>
        Contains,
        /// <summary>
        /// Does not contain.
        /// </summary>
        DoesNotContain,
        /// <summary>
        /// Is in the list.
        /// </summary>
        IsContainedIn,
        /// <summary>
        /// Is not in the list.
        /// </summary>
        IsNotContainedIn,
        /// <summary>
        /// Is null.
        /// </summary>
        IsNull,
        /// <summary>
        /// Is not null.
        /// </summary>
        IsNotNull,
        /// <summary>
        /// Is empty.
        /// </summary>
        IsEmpty,
        /// <summary>
        /// Is not empty.
        /// </summary>
        IsNotEmpty,
    }
}
