/*
 * A date-time grid column whose field filter editor is a RadDateTimePicker instead of the default
 * editor. A private converter maps the filter descriptor's unset marker to an empty picker and
 * maps a cleared picker back to unset.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace SolnoTix.Controls.GridView
{
    public class CiGridViewDateTimeColumn : GridViewDataColumn
    {
        public override FrameworkElement CreateFieldFilterEditor()
        {
            var picker = new RadDateTimePicker();
            // This binds two-way to the filter's Value. FallbackValue null leaves the picker empty
            // when the binding cannot resolve.
            picker.SetBinding(RadDateTimePicker.SelectedValueProperty, new Binding("Value")
            {
                Mode = BindingMode.TwoWay,
                FallbackValue = null,
                Converter = new DateTimeFilterEditorConverter()
            });
            return picker;
        }

        private class DateTimeFilterEditorConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // An unset filter value becomes null, so the picker shows no date.
                if (object.Equals(value, OperatorValueFilterDescriptorBase.UnsetValue))
                {
                    return null;
                }

                return value;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // Clearing the picker gives null, which is stored as unset and not as a null date.
                if (value == null)
                {
                    return OperatorValueFilterDescriptorBase.UnsetValue;
                }

                return value;
            }
        }
    }
}
