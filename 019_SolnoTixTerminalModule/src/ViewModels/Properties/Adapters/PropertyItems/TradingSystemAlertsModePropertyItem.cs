/*
 * Boolean item whose true choice is labelled by the trading system alerts window key and whose
 * false choice is labelled by the alerts activity window key. Values pass through the getter and
 * setter given to the BooleanPropertyItem base, and no tooltip is set.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using System;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.PropertyItems
{
    public class TradingSystemAlertsModePropertyItem : BooleanPropertyItem
    {
        #region Constants

        private const string TradingSystemAlertsWindowKey = "PropertyItem_TradingSystemAlertsWindow";
        private const string AlertsActivityWindowKey = "PropertyItem_AlertsActivityWindow";

        #endregion

        #region Overrides

        protected override string TrueItemKey => TradingSystemAlertsWindowKey;
        protected override string FalseItemKey => AlertsActivityWindowKey;

        #endregion

        #region Constructors

        public TradingSystemAlertsModePropertyItem(ILocalizationRegistry localizationRegistry, Func<bool?> getter, Action<bool?> setter, string name)
            : base(localizationRegistry, getter, setter, name)
        {
        }

        #endregion
    }
}
