/*
 * User control that ties an IViewModelBase in its DataContext to its own lifetime: a DataContext
 * change subscribes Loaded and Unloaded and stores the model, the first Loaded after that calls
 * OnLoad, and an Unloaded after the control has lost its parent calls OnClose and releases the
 * model.
 */
using GALVENO.UI.Interfaces;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace SolnoTix.Controls
{
    public class ViewControl : UserControl
    {
        protected IViewModelBase Model { get; set; }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ViewControl(IViewModelBase model) : this()
        {
            DataContext = model;
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ViewControl()
        {
            DataContextChanged += OnDataContextChanged;
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "OnUnloaded is intened to be overridden"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Occurs only on elements being unloaded")]
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // An Unloaded while the control still has a logical parent keeps the model.
            if (Parent == null)
            {
                Model?.OnClose();
                Model = null;
                // When DataContext was not already null, this raises DataContextChanged, which
                // subscribes the handlers again and sets Model to null.
                DataContext = null;
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "OnLoaded is intened to be overridden"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Occurs only on elements being loaded")]
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // One-shot: the handler removes itself, so OnLoad runs once per subscription.
            Loaded -= OnLoaded;
            Model?.OnLoad();
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "OnDataContextChanged is intened to be overridden")]
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
            Model = DataContext as IViewModelBase;
        }
    }
}
