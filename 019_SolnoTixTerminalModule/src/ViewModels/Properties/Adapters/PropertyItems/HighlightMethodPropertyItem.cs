/*
 * Abstract two-choice item for a grid's highlight method that fixes only the true label,
 * background highlighting. In this document each subclass supplies the false label: by P/L for
 * open positions and by order type for pending orders.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using System;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.PropertyItems
{
    public abstract class HighlightMethodPropertyItem : BooleanPropertyItem
    {
        #region Constants

        private const string BackgroundKey = "PropertyItem_HighlightMethod_Background";

        #endregion

        #region Overrides

        protected override string TrueItemKey => BackgroundKey;

        #endregion

        #region Constructors

        protected HighlightMethodPropertyItem(ILocalizationRegistry localizationRegistry, Func<bool?> getter, Action<bool?> setter, string name)
            : base(localizationRegistry, getter, setter, name)
        {
        }

        #endregion
    }
}
