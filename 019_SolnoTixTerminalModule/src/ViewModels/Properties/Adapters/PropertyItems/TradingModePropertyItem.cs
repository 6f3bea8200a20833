/*
 * Boolean item for how orders are placed: true is labelled as one-click order and false as order
 * request window. Unlike the other boolean items here, its constructor also sets a localized
 * tooltip and a TooltipDuration of 30000.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using System;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.PropertyItems
{
    public class TradingModePropertyItem : BooleanPropertyItem
    {
        #region Constants

        private const string OneClickOrderKey = "PropertyItem_OneClickOrder";
        private const string OrderRequestWindowKey = "PropertyItem_OrderRequestWindow";
        private const string TooltipKey = "PropertyItem_TradingMode_ToolTip";

        #endregion

        #region Overrides

        protected override string TrueItemKey => OneClickOrderKey;
        protected override string FalseItemKey => OrderRequestWindowKey;

        #endregion

        #region Constructors

        public TradingModePropertyItem(ILocalizationRegistry localizationRegistry, Func<bool?> getter, Action<bool?> setter, string name)
            : base(localizationRegistry, getter, setter, name)
        {
            // The tooltip text is read once, at construction, from the registry's current
            // provider, with false passed as the second argument to GetString.
            Tooltip = LocalizationRegistry.CurrentProvider.GetString(TooltipKey, false);
            TooltipDuration = 30000;
        }

        #endregion
    }
}
