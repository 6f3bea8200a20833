// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the value-changed event data of range controls.
namespace Telerik.Windows.Controls
{
    using System.Windows;

    /// <summary>
    /// Old and new value of a range control.
    /// </summary>
    public class RadRangeBaseValueChangedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public RadRangeBaseValueChangedEventArgs(double? oldValue, double? newValue)
        {
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }

        /// <summary>
        /// The value before.
        /// </summary>
        public double? OldValue { get; }

        /// <summary>
        /// The value now; handlers may coerce it.
        /// </summary>
        public double? NewValue { get; set; }
    }
}
