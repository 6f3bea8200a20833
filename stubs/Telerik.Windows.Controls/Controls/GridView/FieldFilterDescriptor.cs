// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the field filter.
namespace Telerik.Windows.Controls.GridView
{
    using Telerik.Windows.Data;

    /// <summary>
    /// Up to two operator-value filters combined with And or Or.
    /// </summary>
    public class FieldFilterDescriptor
    {
        /// <summary>
        /// The first filter.
        /// </summary>
        public OperatorValueFilterDescriptorBase Filter1 { get; } = new OperatorValueFilterDescriptorBase();

        /// <summary>
        /// The second filter.
        /// </summary>
        public OperatorValueFilterDescriptorBase Filter2 { get; } = new OperatorValueFilterDescriptorBase();

        /// <summary>
        /// How the two combine.
        /// </summary>
        public FilterCompositionLogicalOperator LogicalOperator { get; set; }
    }
}
