/*
 * A Telerik drop-down button that keeps its open state in step with a second drop-down button
 * taken from its template. The outer control marks its own left-button presses handled. Releasing
 * the button toggles the inner drop-down against the outer IsOpen, unless the press began while
 * both were open, in which case both close. Clicks on the inner button and its DropDownClosed
 * event update the outer IsOpen. Value binds two-way by default, and Items, IsDropDownOpen and
 * ChooseCommand are exposed for binding. The mouse handlers use the inner button without a null
 * check, so OnApplyTemplate must have found that part before any mouse input arrives.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using IxneDor.Core;
using GALVENO.UI.Interfaces;
using Telerik.Windows.Controls;

namespace SolnoTix.Controls
{
    public class CiValidatableControl : RadDropDownButton
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(CiValidatableControl),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        public static readonly DependencyProperty ItemsProperty = DependencyProperty.Register("Items", typeof(ItemModelExtended<decimal>[]), typeof(CiValidatableControl));

        public static readonly DependencyProperty IsDropDownOpenProperty = DependencyProperty.Register("IsDropDownOpen", typeof(bool), typeof(CiValidatableControl));

        public static readonly DependencyProperty ChooseCommandProperty = DependencyProperty.Register("ChooseCommand", typeof(IDelegateCommand), typeof(CiValidatableControl));

        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public ItemModelExtended<decimal>[] Items
        {
            get { return (ItemModelExtended<decimal>[])GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        public bool IsDropDownOpen
        {
            get { return (bool)GetValue(IsDropDownOpenProperty); }
            set { SetValue(IsDropDownOpenProperty, value); }
        }

        public IDelegateCommand ChooseCommand
        {
            get { return (IDelegateCommand)GetValue(ChooseCommandProperty); }
            set { SetValue(ChooseCommandProperty, value); }
        }

        private RadDropDownButton _radDropDownButton;

        /// <summary>
        /// Set on button down and read on button up. It records that the press began while both
        /// drop-downs were open, so the release closes them instead of toggling.
        /// </summary>
        public bool IsLabelClickedWhileDropDownOpened { get; set; }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            e.Handled = true;

            // IsOpen here is the outer control's own state and _radDropDownButton.IsOpen is the
            // inner one; both must be true to count as open.
            if (IsOpen && _radDropDownButton.IsOpen)
            {
                IsLabelClickedWhileDropDownOpened = true;
                return;
            }

            IsLabelClickedWhileDropDownOpened = false;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            e.Handled = true;

            if (IsLabelClickedWhileDropDownOpened)
            {
                IsOpen = false;
                _radDropDownButton.IsOpen = false;
                IsLabelClickedWhileDropDownOpened = false;
                return;
            }

            // For example, with the outer closed the inner opens, and with the outer open the
            // inner closes. OnClick then runs the base button's click handling.
            _radDropDownButton.IsOpen = !IsOpen;
            OnClick();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The direct cast throws if the part has another type; if the part is missing, the
            // result is null and no handlers are attached.
            _radDropDownButton = (RadDropDownButton)GetTemplateChild("RadDropDownButton");

            if (_radDropDownButton != null)
            {
                _radDropDownButton.Click += DropDownButtonClicked;
                _radDropDownButton.DropDownClosed += OnDropDownClosed;
                _radDropDownButton.IsManipulationEnabled = false;
            }
        }

        /// <summary>
        /// Detaches the handlers added in OnApplyTemplate before the base Dispose runs.
        /// </summary>
        public void Dispose()
        {
            if (_radDropDownButton != null)
            {
                _radDropDownButton.Click -= DropDownButtonClicked;
                _radDropDownButton.DropDownClosed -= OnDropDownClosed;
            }
            base.Dispose();
        }

        private void DropDownButtonClicked(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The outer state is set to the opposite of the inner button's open state as read when
            // the click is handled.
            IsOpen = !_radDropDownButton.IsOpen;
        }

        private void OnDropDownClosed(object sender, RoutedEventArgs e)
        {
            IsOpen = false;
        }
    }
}
