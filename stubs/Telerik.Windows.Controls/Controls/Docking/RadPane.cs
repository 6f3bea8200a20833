// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the pane of the docking.
namespace Telerik.Windows.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// A titled pane; a change of its floating, pinned or hidden state raises
    /// RadDocking.PaneStateChange, and taking keyboard focus makes it the docking's active pane.
    /// </summary>
    public class RadPane : ContentControl
    {
        /// <summary>
        /// The pane's title.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title), typeof(object), typeof(RadPane));

        /// <summary>
        /// Whether the pane floats in a window of its own.
        /// </summary>
        public static readonly DependencyProperty IsFloatingProperty = DependencyProperty.Register(nameof(IsFloating), typeof(bool), typeof(RadPane), new PropertyMetadata(false, OnStateChanged));

        /// <summary>
        /// Whether the pane stays shown (false: it hides to the side).
        /// </summary>
        public static readonly DependencyProperty IsPinnedProperty = DependencyProperty.Register(nameof(IsPinned), typeof(bool), typeof(RadPane), new PropertyMetadata(true, OnStateChanged));

        /// <summary>
        /// Whether the pane is hidden.
        /// </summary>
        public static readonly DependencyProperty IsHiddenProperty = DependencyProperty.Register(nameof(IsHidden), typeof(bool), typeof(RadPane), new PropertyMetadata(false, OnHiddenChanged));

        /// <summary>
        /// Whether the pane is the active one.
        /// </summary>
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(nameof(IsActive), typeof(bool), typeof(RadPane));

        /// <summary>
        /// The pane's title.
        /// </summary>
        public object Title
        {
            get => this.GetValue(TitleProperty);
            set => this.SetValue(TitleProperty, value);
        }

        /// <summary>
        /// Whether the pane floats in a window of its own.
        /// </summary>
        public bool IsFloating
        {
            get => (bool)this.GetValue(IsFloatingProperty);
            set => this.SetValue(IsFloatingProperty, value);
        }

        /// <summary>
        /// Whether the pane stays shown.
        /// </summary>
        public bool IsPinned
        {
            get => (bool)this.GetValue(IsPinnedProperty);
            set => this.SetValue(IsPinnedProperty, value);
        }

        /// <summary>
        /// Whether the pane is hidden.
        /// </summary>
        public bool IsHidden
        {
            get => (bool)this.GetValue(IsHiddenProperty);
            set => this.SetValue(IsHiddenProperty, value);
        }

        /// <summary>
        /// Whether the pane is the active one.
        /// </summary>
        public bool IsActive
        {
            get => (bool)this.GetValue(IsActiveProperty);
            internal set => this.SetValue(IsActiveProperty, value);
        }

        /// <summary>
        /// Template of the pane's menu.
        /// </summary>
        public DataTemplate ContextMenuTemplate { get; set; }

        /// <summary>
        /// The docking holding the pane, or null.
        /// </summary>
        private RadDocking Docking => this.ParentOfType<RadDocking>();

        /// <summary>
        /// Makes the pane float (dockable again by dragging).
        /// </summary>
        public void MakeFloatingDockable()
        {
            this.IsFloating = true;
        }

        /// <summary>
        /// Takes the pane out of its group.
        /// </summary>
        public void RemoveFromParent()
        {
            if (this.Parent is ItemsControl group)
            {
                group.Items.Remove(this);
            }
        }

        /// <summary>
        /// Makes the pane the docking's active pane.
        /// </summary>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            var docking = this.Docking;
            if (docking != null)
            {
                docking.ActivePane = this;
            }
        }

        private static void OnHiddenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadPane)d).Visibility = (bool)e.NewValue ? Visibility.Collapsed : Visibility.Visible;
            OnStateChanged(d, e);
        }

        private static void OnStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var pane = (RadPane)d;
            pane.RaiseEvent(new RadRoutedEventArgs(RadDocking.PaneStateChangeEvent, pane));
        }
    }
}
