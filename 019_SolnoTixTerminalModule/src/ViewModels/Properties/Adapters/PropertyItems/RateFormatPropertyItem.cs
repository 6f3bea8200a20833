/*
 * Selection item that lets the user pick one of three RateFormats values, each shown by a sample
 * rate string. The getter and setter work on RateFormats directly rather than on a nullable value,
 * and both are handed to SelectionPropertyItemBase.
 */
using System;
using System.Collections.Generic;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.PropertyItems
{
    using SolnoTix.TerminalModule.ViewModels.Properties.Helpers;
    using SolnoTix.UI.ViewModels.Properties.PropertyItems;

    public class RateFormatPropertyItem : SelectionPropertyItemBase<RateFormats>
    {
        #region Constants

        private const string Default = "1,12345";
        private const string RoundBrackets = "1,1234(5)";
        private const string SquareBrackets = "1,1234[5]";

        #endregion
        #region Overrides

        /// <summary>
        /// An iterator, so every read of Items builds three new ItemModel objects, always in the
        /// order Default, RoundBrackets, SquareBrackets. Their labels are literal sample strings,
        /// not localization keys.
        /// </summary>
        public override IEnumerable<ItemModel<RateFormats>> Items
        {
            get
            {
                yield return new ItemModel<RateFormats>(Default, RateFormats.Default);
                yield return new ItemModel<RateFormats>(RoundBrackets, RateFormats.RoundBrackets);
                yield return new ItemModel<RateFormats>(SquareBrackets, RateFormats.SquareBrackets);
            }
        }

        #endregion

        #region Constructors

        public RateFormatPropertyItem(ILocalizationRegistry localizationRegistry, Func<RateFormats> getter, Action<RateFormats> setter, string name)
            : base(localizationRegistry, getter, setter, name)
        {
        }

        #endregion
    }
}
