/*
 * Grid column whose edit cell is a DateTimePicker bound two-way to the same property path as the
 * column's DataMemberBinding.
 */
using System.Windows;
using System.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolnoTix.Controls
{
    public class DateTimePickerColumn : GridViewBoundColumnBase
    {
        public override FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            BindingTarget = DateTimePicker.SelectedDateProperty;
            var timePicker = new DateTimePicker();
            // The binding sets no Source, so it resolves against the picker's inherited
            // DataContext; dataItem is not used.
            timePicker.SetBinding(BindingTarget, CreateValueBinding());
            return timePicker;
        }

        private Binding CreateValueBinding()
        {
            Binding valueBinding = new Binding();

            valueBinding.Mode = BindingMode.TwoWay;
            valueBinding.NotifyOnValidationError = true;
            valueBinding.ValidatesOnExceptions = true;
            // Explicit: edits reach the data item only when UpdateSource is called on this binding
            // expression.
            valueBinding.UpdateSourceTrigger = UpdateSourceTrigger.Explicit;
            valueBinding.Path = new PropertyPath(DataMemberBinding.Path.Path);

            return valueBinding;
        }
    }
}
