// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): the event data of a changed bool property.
namespace ActiproSoftware.Windows
{
    using System.Windows;

    /// <summary>
    /// Old and new value of a bool property that changed.
    /// </summary>
    public class BooleanPropertyChangedRoutedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public BooleanPropertyChangedRoutedEventArgs(bool oldValue, bool newValue)
        {
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }

        /// <summary>
        /// The value before.
        /// </summary>
        public bool OldValue { get; }

        /// <summary>
        /// The value now.
        /// </summary>
        public bool NewValue { get; }
    }
}
