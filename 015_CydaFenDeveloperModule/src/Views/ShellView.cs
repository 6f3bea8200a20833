using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using GALVENO.UI.Interfaces;
using CydaFen.DeveloperModule.Constants;
using CydaFen.DeveloperModule.ViewModels;
using Prism.Regions;

namespace CydaFen.DeveloperModule.Views
{
    /// <summary>
    /// The studio's main window: the main menu and tool bar on top, the status bar below and the
    /// docking area between them, each a region the module fills with its views.
    /// </summary>
    public class ShellView : Window, IShellView
    {
        public ShellView(ShellViewModel model)
        {
            DataContext = model;
            SetBinding(TitleProperty, new Binding(nameof(ShellViewModel.Title)));

            var layout = new DockPanel();
            layout.Children.Add(CreateRegion(RegionNames.MainMenuRegion, Dock.Top));
            layout.Children.Add(CreateRegion(RegionNames.ToolBarRegion, Dock.Top));
            layout.Children.Add(CreateRegion(RegionNames.StatusBarRegion, Dock.Bottom));
            var dockingArea = new ContentControl();
            RegionManager.SetRegionName(dockingArea, RegionNames.DockingAreaRegion);
            layout.Children.Add(dockingArea);
            Content = layout;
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
