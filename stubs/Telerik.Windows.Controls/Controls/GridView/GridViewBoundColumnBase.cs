// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the bound grid column.
namespace Telerik.Windows.Controls.GridView
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// A column showing a bound property of the items.
    /// </summary>
    public class GridViewBoundColumnBase : Telerik.Windows.Controls.GridViewColumn
    {
        /// <summary>
        /// The binding that reads the shown value from an item.
        /// </summary>
        public Binding DataMemberBinding { get; set; }

        /// <summary>
        /// The property of the edit element that DataMemberBinding is bound to.
        /// </summary>
        public DependencyProperty BindingTarget { get; set; } = TextBox.TextProperty;

        /// <summary>
        /// The footer.
        /// </summary>
        public object Footer { get; set; }

        /// <summary>
        /// The value the binding reads from an item.
        /// </summary>
        public override object GetValueForItem(object item)
        {
            if (this.DataMemberBinding == null || item == null)
            {
                return item;
            }

            var probe = new ContentControl { DataContext = item };
            probe.SetBinding(ContentControl.ContentProperty, this.DataMemberBinding);
            return probe.Content;
        }

        /// <summary>
        /// The element a cell edits with.
        /// </summary>
        public virtual FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            var box = new TextBox();
            if (this.DataMemberBinding != null)
            {
                box.SetBinding(this.BindingTarget, this.DataMemberBinding);
            }

            return box;
        }
    }
}
