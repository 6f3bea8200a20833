/*
 * Builds the Y-ruler context menu with two items, scale settings and reset Y zoom, each passing
 * the clicked frame's Id to its model command.
 */
using System.Collections.Generic;
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.ContextMenus;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.UI.ViewModels.InstrumentChart.ContextMenu
{
    public class YRulerContextMenuBuilder : ContextMenuBuilder
    {
        protected internal const string IconResetYAxis = "IconResetYAxis";
        protected internal const string ScaleSettingKey = "InstrumentChart_Scale_Settings";
        protected internal const string ScaleResetYKey = "InstrumentChart_Scale_ResetY";

        public YRulerContextMenuBuilder(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
        {
        }

        public override IList<MenuItemInfo> Build(IMenuContext context, IInstrumentChartViewModel model, IServiceLocator serviceLocator)
        {
            return new List<MenuItemInfo>
            {
                new MenuItemInfo(GetString(ScaleSettingKey, false), model.ShowScaleSettingsDialogCommand, context.Frame.Id),
                new MenuItemInfo(GetString(ScaleResetYKey, false), model.ResetZoomYForCurrentFrameCommand, context.Frame.Id) { ImageUrl = IconResetYAxis }
            };
        }
    }
}
