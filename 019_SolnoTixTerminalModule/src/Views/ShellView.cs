using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;
using Prism.Regions;
using SolnoTix.TerminalModule.Business.Storage.Settings;
using SolnoTix.TerminalModule.Constants;
using SolnoTix.TerminalModule.Interfaces;
using SolnoTix.TerminalModule.ViewModels;
using SolnoTix.UI.Views.Controls;

namespace SolnoTix.TerminalModule.Views
{
    /// <summary>
    /// The terminal's main window: main menu, tool bar and account bar on top, the status bar below
    /// and the docking area between them, each a region the module fills with its views. It hosts
    /// the hidden grid whose settings every grid shares.
    /// </summary>
    public class ShellView : Window, ITerminalShellView
    {
        private readonly ShellViewModel _model;
        private readonly IApplicationLifetimeManager _applicationLifetimeManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="ShellView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        /// <param name="applicationLifetimeManager">Shuts the application down when the window closes.</param>
        /// <param name="settingsService">The terminal settings (not read by the window).</param>
        /// <param name="gridSettingService">Given the grid settings hosted by this window.</param>
        public ShellView(ShellViewModel model, IApplicationLifetimeManager applicationLifetimeManager,
            ITerminalSettingsService settingsService, IGridSettingService gridSettingService)
        {
            _model = model;
            _applicationLifetimeManager = applicationLifetimeManager;
            DataContext = model;
            SetBinding(TitleProperty, new Binding(nameof(ShellViewModel.Title)));

            var gridSettings = new GridPropertyControl { Visibility = Visibility.Hidden, Height = 0 };
            gridSettingService.GridSetting = gridSettings.Settings;

            var layout = new DockPanel();
            layout.Children.Add(CreateRegion(RegionNames.MainMenuRegion, Dock.Top));
            var toolBarRegion = CreateRegion(RegionNames.ToolBarRegion, Dock.Top);
            toolBarRegion.SetBinding(VisibilityProperty, new Binding(nameof(ShellViewModel.IsToolBarVisible)) { Converter = new BooleanToVisibilityConverter() });
            layout.Children.Add(toolBarRegion);
            layout.Children.Add(CreateRegion(RegionNames.AccountBarRegion, Dock.Top));
            layout.Children.Add(CreateRegion(RegionNames.StatusBarRegion, Dock.Bottom));
            layout.Children.Add(CreateRegion(RegionNames.TaskbarIconRegion, Dock.Bottom));
            DockPanel.SetDock(gridSettings, Dock.Bottom);
            layout.Children.Add(gridSettings);
            var dockingArea = new ContentControl();
            RegionManager.SetRegionName(dockingArea, RegionNames.DockingAreaRegion);
            layout.Children.Add(dockingArea);
            Content = layout;
        }

        /// <summary>
        /// The window holds no state of its own to save: the shared grid settings live in the grid
        /// setting service and the panel layout in the workspace.
        /// </summary>
        public void SaveState()
        {
        }

        /// <summary>
        /// The view model decides whether the window may close.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = _model.OnClosing();
            base.OnClosing(e);
        }

        /// <summary>
        /// Shuts the application down once the window has closed.
        /// </summary>
        protected override void OnClosed(System.EventArgs e)
        {
            _model.OnClosed();
            _applicationLifetimeManager.Shutdown();
            base.OnClosed(e);
        }

        private static ContentControl CreateRegion(string regionName, Dock dock)
        {
            var region = new ContentControl();
            RegionManager.SetRegionName(region, regionName);
            DockPanel.SetDock(region, dock);
            return region;
        }
    }
}
