/*
 * Hosts a dialog view model in a Telerik RadWindow and ties the model's lifecycle to the window's.
 * The model constructor binds the interop title to the main window's title and assigns the model
 * as DataContext. The DataContext handler stores the model as DialogModel, which subscribes to its
 * InvalidateMeasure event. On load the model's OnLoad runs, and if SizeToContent is set the host
 * control is measured and the window recentred. Further invalidations are queued on the
 * dispatcher, and closing notifies the model and then raises the main window.
 */
namespace SolnoTix.Controls
{
    using GALVENO.UI.Interfaces;
    using Telerik.Windows.Controls;
    using System;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using IxneDor.Monads;
    using GALVENO.UI.Core;
    using Telerik.Windows.Controls.Navigation;

    using Screen = GALVENO.UI.Core.Screen;

    public class CiWindow : RadWindow, IWindowView, IView
    {
        private double _minWidth;
        private Control _windowHost;
        private IDialogViewModel _dialogModel;

        private Control WindowHost
        {
            get
            {
                if (_windowHost == null)
                {
                    // GetHost is applied twice, so the result is the Host of the window's Host,
                    // read by reflection. A null result is not cached, so the lookup repeats on
                    // the next access.
                    object host = CiWindow.GetHost(this);
                    host = CiWindow.GetHost(host);
                    _windowHost = host as Control;
                }
                return _windowHost;
            }
        }

        protected IDialogViewModel DialogModel
        {
            get { return _dialogModel; }
            set
            {
                // Unsubscribing first keeps a replaced model from triggering remeasures and leaves
                // one subscription when the same model is reassigned.
                if (_dialogModel != null)
                    _dialogModel.InvalidateMeasure -= OnModelInvalidateMeasure;
                _dialogModel = value;
                if (_dialogModel != null)
                    _dialogModel.InvalidateMeasure += OnModelInvalidateMeasure;
            }
        }

        static CiWindow()
        {
            // Any change to DialogResult on this type, such as from a binding, runs
            // DialogResultChanged.
            DialogResultProperty.OverrideMetadata(typeof(CiWindow), new PropertyMetadata(DialogResultChanged));
        }

        public CiWindow()
        {
        }

        public CiWindow(object model)
        {
            // Without an application main window the interop title stays unbound.
            if (Application.Current != null && Application.Current.MainWindow != null)
            {
                var binding = new Binding("Title") { Source = Application.Current.MainWindow };
                SetBinding(RadWindowInteropHelper.TitleProperty, binding);
            }

            // Both handlers are attached before DataContext is set, so the assignment below
            // reaches OnDataContextChanged. A null model changes nothing and leaves DialogModel
            // null.
            DataContextChanged += OnDataContextChanged;

            Loaded += OnLoaded;

            DataContext = model;
        }

        protected override bool OnClosing()
        {
            // A present model decides whether closing proceeds, and the base result is used only
            // without one.
            return DialogModel?.OnClosing() ?? base.OnClosing();
        }

        protected override void OnClosed()
        {
            base.OnClosed();

            DataContextChanged -= OnDataContextChanged;
            Loaded -= OnLoaded;

            if (DialogModel != null)
            {
                DialogModel.InvalidateMeasure -= OnModelInvalidateMeasure;
                DialogModel.OnClose();
            }

            // Setting Topmost true and then false brings the main window to the front without
            // leaving it topmost.
            Application.Current?.MainWindow.Do(e =>
                                {
                                    e.Topmost = true;
                                    e.Topmost = false;
                                });
        }

        protected virtual void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (DialogModel == null)
                return;

            // Records the layout MinWidth so it can be restored after the window is minimised.
            _minWidth = MinWidth;

            DialogModel.OnLoad();

            if (DialogModel.SizeToContent)
                MeasureOnLoad();
        }

        protected override void OnWindowStateChanged(EventArgs args)
        {
            // Minimising clears MinWidth and keeps the old value, and every other state writes the
            // kept value back.
            if (WindowState == WindowState.Minimized)
            {
                _minWidth = MinWidth;
                MinWidth = 0;
            }
            else
            {
                MinWidth = _minWidth;
            }

            base.OnWindowStateChanged(args);
        }

        private void OnModelInvalidateMeasure(object sender, EventArgs e)
        {
            SafeRemeasure();
        }

        private static void DialogResultChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var window = d as RadWindow;

            if (window != null)
            {
                // Any new value, null included, closes the window.
                window.DialogResult = e.NewValue as bool?;
                window.Close();
            }
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A context that is not an IDialogViewModel yields null, which detaches the previous
            // model.
            DialogModel = DataContext as IDialogViewModel;
        }

        private void MeasureOnLoad()
        {
            var host = WindowHost;

            if (host != null)
            {
                host.InvalidateMeasure();
                // The synchronous layout pass makes ActualWidth and ActualHeight reflect the
                // content before centring.
                host.UpdateLayout();

                if (WindowStartupLocation == WindowStartupLocation.CenterScreen)
                {
                    var point = Screen.GetCenterPosition(ActualWidth, ActualHeight);

                    // The window moves only when it is more than 100 units off centre. Left 400
                    // with a centre of 460 stays, and with 560 it moves.
                    if (Math.Abs(Left - point.X) > 100)
                        Left = point.X;

                    if (Math.Abs(Top - point.Y) > 100)
                        Top = point.Y;
                }
            }

            SafeRemeasure();
        }

        protected void Remeasure()
        {
            var host = WindowHost;

            if (host != null)
                host.InvalidateMeasure();
        }

        private void SafeRemeasure()
        {
            // Background priority runs Remeasure after pending layout and input work, and
            // WindowHost is read only at that time.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)Remeasure);
        }

        private static object GetHost(object source)
        {
            // Reads a non-public instance property named Host from the runtime type of the source.
            return source.GetType().GetProperty("Host", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(source, null);
        }

        void IWindowView.Close()
        {
            base.Close();
        }

        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
