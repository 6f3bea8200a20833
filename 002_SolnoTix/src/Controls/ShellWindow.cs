/*
 * Window that delegates its lifecycle to an IDialogViewModel found in its DataContext: load,
 * closing and close are forwarded to the model, which can veto closing. The constructor hooks
 * Loaded, Closed and DataContextChanged, and the Closed handler unhooks them, tells the model it
 * closed and clears both the model and the DataContext.
 */
using GALVENO.UI.Interfaces;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Windows;

namespace SolnoTix.Controls
{
    public class ShellWindow : Window
    {
        private IDialogViewModel _model;

        public bool IsModal
        {
            get
            {
                const string showingAsDialogPropertyKey = "_showingAsDialog";
                const BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.NonPublic;
                // Reads a non-public field of the WPF Window class by reflection; it is true while
                // the window is shown with ShowDialog.
                return (bool)typeof(Window).GetField(showingAsDialogPropertyKey, bindingFlags).GetValue(this);
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "OnLoaded is intened to be overridden")]
        public ShellWindow()
        {
            Closed += DialogWindow_Closed;
            Loaded += OnLoaded;
            DataContextChanged += OnDataContextChanged;
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ShellWindow(IDialogViewModel model) : this()
        {
            DataContext = model;
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "OnDataContextChanged is intened to be overridden")]
        protected virtual void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any DataContext that is not an IDialogViewModel leaves _model null.
            _model = e.NewValue as IDialogViewModel;
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Window.Close is expected to be overridden")]
        protected override void OnClosing(CancelEventArgs e)
        {
            if (_model != null)
            {
                // The model returns whether closing may proceed; base.OnClosing, which raises
                // Closing, is skipped on this path.
                e.Cancel = !_model.OnClosing();
            }
            else
            {
                base.OnClosing(e);
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "OnLoaded is intened to be overridden")]
        protected virtual void OnLoaded(object sender, RoutedEventArgs e)
        {
            _model?.OnLoad();
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Operates on OnDataContextChanged")]
        private void DialogWindow_Closed(object sender, EventArgs e)
        {
            // Unhooking before clearing DataContext keeps OnDataContextChanged from running for
            // the reset.
            Closed -= DialogWindow_Closed;
            Loaded -= OnLoaded;
            DataContextChanged -= OnDataContextChanged;
            if (_model != null)
            {
                _model.OnClose();
                _model = null;
            }
            DataContext = null;
        }
    }
}
