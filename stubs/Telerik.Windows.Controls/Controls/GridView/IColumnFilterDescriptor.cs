// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the column filter interface.
namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// The filter of a column: listed values and field filters.
    /// </summary>
    public interface IColumnFilterDescriptor
    {
        /// <summary>
        /// The column filtered.
        /// </summary>
        GridViewColumn Column { get; }

        /// <summary>
        /// The listed values.
        /// </summary>
        DistinctValuesFilterDescriptor DistinctFilter { get; }

        /// <summary>
        /// The field filters.
        /// </summary>
        FieldFilterDescriptor FieldFilter { get; }

        /// <summary>
        /// Whether the filter lets anything out.
        /// </summary>
        bool IsActive { get; }

        /// <summary>
        /// Holds back refiltering until ResumeNotifications.
        /// </summary>
        void SuspendNotifications();

        /// <summary>
        /// Refilters the grid.
        /// </summary>
        void ResumeNotifications();
    }
}
