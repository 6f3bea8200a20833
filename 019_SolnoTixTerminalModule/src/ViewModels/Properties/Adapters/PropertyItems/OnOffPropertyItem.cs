/*
 * Boolean property item whose true choice is labelled by the On key and false choice by the Off
 * key. Its only addition is these two keys; the value itself moves through the getter and setter
 * passed to the BooleanPropertyItem base.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using System;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.PropertyItems
{
    public class OnOffPropertyItem : BooleanPropertyItem
    {
        #region Constants

        private const string OnKey = "PropertyItem_On";
        private const string OffKey = "PropertyItem_Off";

        #endregion

        #region Overrides

        protected override string TrueItemKey => OnKey;
        protected override string FalseItemKey => OffKey;

        #endregion

        #region Constructors

        public OnOffPropertyItem(ILocalizationRegistry localizationRegistry, Func<bool?> getter, Action<bool?> setter, string name)
            : base(localizationRegistry, getter, setter, name)
        {
        }

        #endregion
    }
}
