/*
 * Completes the highlight method item for pending orders by labelling false with the order-type
 * key. A false IsDefaultHighlightMethod then reads as highlighting by order type, and true as
 * background highlighting.
 */
using IxneDor.Interfaces.Localization;
using System;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.PropertyItems
{
    public class PendingOrdersHighlightMethodPropertyItem : HighlightMethodPropertyItem
    {
        #region Constants

        private const string OrderTypeKey = "PropertyItem_HighlightMethod_OrderType";

        #endregion

        #region Overrides

        protected override string FalseItemKey => OrderTypeKey;

        #endregion

        #region Constructors

        public PendingOrdersHighlightMethodPropertyItem(ILocalizationRegistry localizationRegistry, Func<bool?> getter, Action<bool?> setter, string name)
            : base(localizationRegistry, getter, setter, name)
        {
        }

        #endregion
    }
}
