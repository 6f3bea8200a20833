// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the drop-down button.
namespace Telerik.Windows.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// A button that opens its DropDownContent in a popup.
    /// </summary>
    public class RadDropDownButton : Button
    {
        /// <summary>
        /// Whether the drop-down is open.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(nameof(IsOpen), typeof(bool), typeof(RadDropDownButton), new PropertyMetadata(false, OnIsOpenChanged));

        /// <summary>
        /// The content shown in the drop-down.
        /// </summary>
        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register(nameof(DropDownContent), typeof(object), typeof(RadDropDownButton), new PropertyMetadata(null, (d, e) => ((RadDropDownButton)d).popup.Child = e.NewValue as UIElement));

        /// <summary>
        /// Raised when the drop-down closes.
        /// </summary>
        public static readonly RoutedEvent DropDownClosedEvent = EventManager.RegisterRoutedEvent(nameof(DropDownClosed), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RadDropDownButton));

        private readonly Popup popup;

        /// <summary>
        /// Creates the button.
        /// </summary>
        public RadDropDownButton()
        {
            this.popup = new Popup { PlacementTarget = this, Placement = PlacementMode.Bottom, StaysOpen = false };
            this.popup.Closed += (s, e) => this.IsOpen = false;
        }

        /// <summary>
        /// Closes the drop-down and lets go of its content.
        /// </summary>
        public void Dispose()
        {
            this.IsOpen = false;
            this.popup.Child = null;
        }

        /// <summary>
        /// Raised when the drop-down closes.
        /// </summary>
        public event RoutedEventHandler DropDownClosed
        {
            add => this.AddHandler(DropDownClosedEvent, value);
            remove => this.RemoveHandler(DropDownClosedEvent, value);
        }

        /// <summary>
        /// Whether the drop-down is open.
        /// </summary>
        public bool IsOpen
        {
            get => (bool)this.GetValue(IsOpenProperty);
            set => this.SetValue(IsOpenProperty, value);
        }

        /// <summary>
        /// The content shown in the drop-down.
        /// </summary>
        public object DropDownContent
        {
            get => this.GetValue(DropDownContentProperty);
            set => this.SetValue(DropDownContentProperty, value);
        }

        /// <summary>
        /// Opens or closes the drop-down, then raises Click.
        /// </summary>
        protected override void OnClick()
        {
            this.IsOpen = !this.IsOpen;
            base.OnClick();
        }

        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = (RadDropDownButton)d;
            button.popup.IsOpen = (bool)e.NewValue;
            if (!(bool)e.NewValue)
            {
                button.RaiseEvent(new RoutedEventArgs(DropDownClosedEvent, button));
            }
        }
    }
}
