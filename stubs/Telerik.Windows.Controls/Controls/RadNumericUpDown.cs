// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the numeric up-down.
namespace Telerik.Windows.Controls
{
    using System;
    using System.Windows;

    /// <summary>
    /// A number with up and down buttons.
    /// </summary>
    public class RadNumericUpDown : RadRangeBase
    {
        /// <summary>
        /// Raised when Value changes.
        /// </summary>
        public new event EventHandler<RadRangeBaseValueChangedEventArgs> ValueChanged;

        /// <summary>
        /// The value, or null when empty.
        /// </summary>
        public new double? Value
        {
            get => base.Value;
            set => base.Value = value ?? this.Minimum;
        }

        /// <summary>
        /// Raises ValueChanged.
        /// </summary>
        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            this.ValueChanged?.Invoke(this, new RadRangeBaseValueChangedEventArgs(oldValue, newValue));
        }
    }
}
