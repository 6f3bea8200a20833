/*
 * Builds the context menu for a chart's Y ruler: one item opens the scale settings dialog and one
 * resets the Y zoom of the current frame. Both items are bound to commands of the given chart view
 * model and carry the id of the frame the menu was opened on.
 */
using System.Collections.Generic;
using GALVENO.Services.Localization;
using SolnoTix.Charts.ContextMenus;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.UI.ViewModels.InstrumentChart.ContextMenu
{
    public class YRullerContextMenuBuilder : ContextMenuBuilder
    {
        #region nestes

        protected const string IconResetYAxis = "IconResetYAxis";

        protected const string ScaleSettingKey = "InstrumentChart_Scale_Settings";
        protected const string ScaleResetYKey = "InstrumentChart_Scale_ResetY";
       
        #endregion

        #region Constructor

        public YRullerContextMenuBuilder(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
        {
        }

        #endregion

        /// <summary>
        /// Returns a new list on each call, in fixed order: settings first, then reset; the service
        /// locator argument is not used here.
        /// </summary>
        public override IList<MenuItemInfo> Build(IMenuContext context, IInstrumentChartViewModel model, IServiceLocator serviceLocator)
        {
            var menuItems = new List<MenuItemInfo>();

            menuItems.Add(new MenuItemInfo(
                    GetString(ScaleSettingKey, false),
                    model.ShowScaleSettingsDialogCommand,
                    context.Frame.Id,
                    null));
            
            // Only the reset item gets an icon, referenced by the resource key in IconResetYAxis
            // rather than by a path.
            menuItems.Add(new MenuItemInfo(
                    GetString(ScaleResetYKey, false),
                    model.ResetZoomYForCurrentFrameCommand,
                    context.Frame.Id,
                    null)
                {
                    ImageUrl = IconResetYAxis
                });
            
            return menuItems;
        }
    }
}
