using Telerik.Windows.Controls;
using System.Windows;

namespace SolnoTix.Controls
{
    // Automatically set IsIndeterminate to true when control is visible; remove animation when hidden
    // There is some issue with the animations in RadControls when they are not visible
    public class CiProgressBar : RadProgressBar
    {
        /// <summary>
        /// Remembers that the bar was indeterminate when it was hidden, so it can resume when shown
        /// again.
        /// </summary>
        private bool _isIndeterminate;
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // Only visibility changes start or stop the indeterminate animation.
            if (e.Property.Name != "Visibility")
                return;

            if ((Visibility)e.NewValue == Visibility.Visible)
            {
                // Restores only what was switched off on hiding.
                if (_isIndeterminate)
                {
                    base.IsIndeterminate = true;
                    _isIndeterminate = false;
                }
            }
            else
            {
                if (base.IsIndeterminate)
                {
                    // The indeterminate animation is turned off while not visible and remembered,
                    // so it can run again when the bar is shown.
                    _isIndeterminate = true;
                    base.IsIndeterminate = false;
                }
            }
        }
    }
}
