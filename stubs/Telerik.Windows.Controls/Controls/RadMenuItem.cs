// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the menu item.
namespace Telerik.Windows.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// An item of a menu or context menu.
    /// </summary>
    public class RadMenuItem : MenuItem
    {
        /// <summary>
        /// Whether the item is drawn as a separator line.
        /// </summary>
        public static readonly DependencyProperty IsSeparatorProperty = DependencyProperty.Register(nameof(IsSeparator), typeof(bool), typeof(RadMenuItem));

        /// <summary>
        /// Raised when the item is clicked, before its command runs.
        /// </summary>
        public static new readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(nameof(Click), RoutingStrategy.Bubble, typeof(EventHandler<RadRoutedEventArgs>), typeof(RadMenuItem));

        /// <summary>
        /// Raised when the item is clicked, before its command runs.
        /// </summary>
        public new event EventHandler<RadRoutedEventArgs> Click
        {
            add => this.AddHandler(ClickEvent, value);
            remove => this.RemoveHandler(ClickEvent, value);
        }

        /// <summary>
        /// Whether the item is drawn as a separator line.
        /// </summary>
        public bool IsSeparator
        {
            get => (bool)this.GetValue(IsSeparatorProperty);
            set => this.SetValue(IsSeparatorProperty, value);
        }
    

        /// <summary>
        /// Raises Click, then lets the menu item run its command.
        /// </summary>
        protected override void OnClick()
        {
            this.RaiseEvent(new RadRoutedEventArgs(ClickEvent, this));
            base.OnClick();
        }
    }
}
