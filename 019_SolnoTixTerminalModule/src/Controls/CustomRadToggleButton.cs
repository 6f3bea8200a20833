namespace SolnoTix.TerminalModule.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Linq;
    using SolnoTix.Controls.Helpers;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.ServiceLocation;
    using IxneDor.Business.Events;
    using GALVENO.UI.Events;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Class CustomRadToggleButton.
    /// </summary>
    public class CustomRadToggleButton : RadToggleButton
    {
        #region Properties

        /// <summary>
        /// Gets or sets the color of the pressed.
        /// </summary>
        /// <value>The color of the pressed.</value>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Bindable(true)]
        public Brush PressedColor { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomRadToggleButton"/> class.
        /// </summary>
        public CustomRadToggleButton()
        {
            // The designer has no service locator, so event subscription is skipped there.
            if (this.IsDesignMode())
            {
                return;
            }

            var eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // Recomputes the foreground after a theme change so the brushes come from the new
            // theme resources.
            eventAggregator.GetEvent<AfterThemeChangedEvent>().Subscribe(this.UpdateColors);
        }

        #endregion

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In other words, this method is invoked whenever the visual tree of the control needs to be built.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // Template parts are optional; any that are missing are skipped.
            var checkedVisual = this.GetTemplateChild("CheckedVisual") as Border;
            if (checkedVisual != null)
            {
                // PressedColor is read only here, so changing it after the template is applied has
                // no visible effect until the template is reapplied.
                checkedVisual.Background = this.PressedColor;
                checkedVisual.BorderBrush = this.PressedColor;
            }

            var pressedBorder = this.GetTemplateChild("OuterPressedBorder") as Border;
            if (pressedBorder != null)
            {
                pressedBorder.Background = this.PressedColor;
                pressedBorder.BorderBrush = this.PressedColor;
            }

            var element = this.GetVisualChild(0) as FrameworkElement;

            if (element != null)
            {
                // Removing the disabled states keeps the button from switching to the disabled
                // look when it is disabled.
                var states = VisualStateManager.GetVisualStateGroups(element).OfType<VisualStateGroup>().FirstOrDefault(x => x.Name == "CommonStates");
                if (states != null)
                {
                    var statesToRemove = states.States.OfType<VisualState>().Where(x => x.Name == "Disabled" || x.Name == "DisabledChecked").ToArray();
                    foreach (var state in statesToRemove)
                    {
                        states.States.Remove(state);
                    }
                }
            }
        }

        /// <summary>
        /// This is an implementation of the method that is declared in the base class. This method is invoked when a property is changed.
        /// What property is changed is reflected by the parameter that is passed.
        /// Use it to properly query the properties of the radio button and their values and adjust the visuals of the button by manipulating the template parts.
        /// </summary>
        /// <param name="e">DependencyPropertyChangedEventArgs</param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // Foreground follows the checked state; other property changes leave it as it is.
            if (e.Property == IsCheckedProperty)
            {
                this.UpdateColors(null);
            }
        }

        /// <summary>
        /// Updates the color of the foreground.
        /// </summary>
        private void UpdateColors(object obj)
        {
            // When theme resources are missing, white is used for checked and black for unchecked.
            var activeBrush = this.TryFindResource("ControlForeground_Active") as Brush ?? new SolidColorBrush(Colors.White);
            var normalBrush = this.TryFindResource("ControlForeground_Normal") as Brush ?? new SolidColorBrush(Colors.Black);
            // An indeterminate (null) state counts as unchecked.
            this.Foreground = this.IsChecked == true ? activeBrush : normalBrush;
        }
    }
}
