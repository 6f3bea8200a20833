using System.Windows;
using System.Windows.Data;

using IxneDor.Interfaces.Localization;
using Telerik.Windows.Controls;

using System.Linq;
using Telerik.Windows.Controls.Docking;

namespace CydaFen.DeveloperModule.Views
{
    /// <summary>
    /// The studio docking area view.
    /// </summary>
  public  class StudioDockingAreaView : SolnoTix.Controls.Views.DockingAreaView
    {
        /// <summary>
        /// The localization registry.
        /// </summary>
        private readonly ILocalizationRegistry _localizationRegistry;

        /// <summary>
        /// Initializes a new instance of the <see cref="StudioDockingAreaView" /> class.
        /// </summary>
        /// <param name="localizationRegistry">The localization registry.</param>
        public StudioDockingAreaView(ILocalizationRegistry localizationRegistry)
        {
            // The registry is kept for DockManager_Loaded, which binds the document host to it
            // after the visual tree exists.
            _localizationRegistry = localizationRegistry;

            // The document host must be enabled here, or DockManager_Loaded finds no DocumentHost
            // to bind.
            DockManager.HasDocumentHost = true;

            DockManager.Loaded += DockManager_Loaded;
        }

        /// <summary>
        /// Dock Manager loaded event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void DockManager_Loaded(object sender, RoutedEventArgs e)
        {
            // The DocumentHost exists only in the loaded template, so it can be found only after
            // Loaded; if none is found the direction is left as it is.
            var host = DockManager.ChildrenOfType<DocumentHost>().FirstOrDefault();
            if (host == null)
                return;

            // set binding to FlowDirection
            var binding = new Binding
            {
                Source = _localizationRegistry,
                Path = new PropertyPath("FlowDirection"),
                Mode = BindingMode.OneWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            // A one-way binding makes the document area follow FlowDirection whenever the registry
            // raises a change for it, for example when switching between right-to-left and
            // left-to-right languages.
            BindingOperations.SetBinding(host, FlowDirectionProperty, binding);
        }
    }
}
