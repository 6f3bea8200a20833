/*
 * Completes the highlight method item for open positions by labelling false with the P/L key. A
 * false IsDefaultHighlightMethod then reads as highlighting by P/L, and true as background
 * highlighting.
 */
using IxneDor.Interfaces.Localization;
using System;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.PropertyItems
{
    public class OpenPositionsHighlightMethodPropertyItem : HighlightMethodPropertyItem
    {
        #region Constants

        private const string PlKey = "PropertyItem_HighlightMethod_Pl";

        #endregion

        #region Overrides

        protected override string FalseItemKey => PlKey;

        #endregion

        #region Constructors

        public OpenPositionsHighlightMethodPropertyItem(ILocalizationRegistry localizationRegistry, Func<bool?> getter, Action<bool?> setter, string name)
            : base(localizationRegistry, getter, setter, name)
        {
        }

        #endregion
    }
}
