/*
 * A scroll bar whose lower bound can go below zero. Pressing the decrease button at or below zero
 * lowers Minimum by one. Moving the value up pulls a negative Minimum back toward zero, but never
 * above it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SolnoTix.Controls
{
    public class ChartScrollBar : ScrollBar
    {
        private RepeatButton _decreaseButton;

        public ChartScrollBar()
        {
            Loaded += OnLoaded;
            ValueChanged += OnValueChanged;
        }

        private void OnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Minimum < 0 && e.NewValue > Minimum)
            {
                // Minimum follows the value but is capped at zero. For example, with Minimum -3,
                // moving to -1 makes Minimum -1, and moving to 5 makes it 0.
                Minimum = System.Math.Min(e.NewValue, 0);
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (_decreaseButton != null)
            {
                // Loaded can fire more than once, so the old handler is detached before a new one
                // is attached.
                _decreaseButton.Click -= OnDecreaseButtonClick;
            }
            _decreaseButton = Template.FindName("DecreaseRepeat", this) as RepeatButton;
            if (_decreaseButton != null)
            {
                _decreaseButton.Click += OnDecreaseButtonClick;
            }
        }

        private void OnDecreaseButtonClick(object sender, RoutedEventArgs e)
        {
            if (Value <= 0)
            {
                Minimum--;
            }
        }
    }
}
