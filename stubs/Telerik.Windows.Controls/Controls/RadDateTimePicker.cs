// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the date and time picker.
namespace Telerik.Windows.Controls
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// A date and time picker; SelectedValue holds the date and time, DateTimeText its text.
    /// </summary>
    public class RadDateTimePicker : DatePicker
    {
        /// <summary>
        /// The selected date and time.
        /// </summary>
        public static readonly DependencyProperty SelectedValueProperty = DependencyProperty.Register(nameof(SelectedValue), typeof(DateTime?), typeof(RadDateTimePicker), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((RadDateTimePicker)d).UpdateText()));

        /// <summary>
        /// The text shown for the selected value.
        /// </summary>
        public static readonly DependencyProperty DateTimeTextProperty = DependencyProperty.Register(nameof(DateTimeText), typeof(string), typeof(RadDateTimePicker));

        /// <summary>
        /// The selected date and time.
        /// </summary>
        public DateTime? SelectedValue
        {
            get => (DateTime?)this.GetValue(SelectedValueProperty);
            set => this.SetValue(SelectedValueProperty, value);
        }

        /// <summary>
        /// The text shown for the selected value.
        /// </summary>
        public string DateTimeText
        {
            get => (string)this.GetValue(DateTimeTextProperty);
            set => this.SetValue(DateTimeTextProperty, value);
        }

        /// <summary>
        /// Sets DateTimeText from SelectedValue.
        /// </summary>
        public void UpdateText()
        {
            this.DateTimeText = this.SelectedValue?.ToString("g", CultureInfo.CurrentCulture);
        }
    }
}
