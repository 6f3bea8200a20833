/*
 * Builds the print setup dialog: right, left, bottom and top margins, margin units, print mode and
 * title font. Every item edits the single print options object taken from the common property
 * registry in the constructor. Margins may be null, and then the margin getters show null. The
 * first non-null margin edit replaces null Margins with default margins before writing its side.
 * Print mode maps the IsColorPrint flag onto FullColor or BlackAndWhite in both directions.
 */
using IxneDor.Core;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Helpers;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.UI.Business.PropertyRegistry;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using Prism.Events;

namespace SolnoTix.UI.ViewModels.Properties.Adapters
{
    public class PrintOptionsPropertyAdapterViewModel : PropertyAdapterViewModel
    {
        #region Fields

        /// <summary>
        /// Fetched once in the constructor and edited directly by every item's setter.
        /// </summary>
        private readonly PrintOptionsPropertyViewModel _printOptions;

        #endregion

        #region Properties

        #region Overrides of PropertyAdapterViewModel

        /// <summary>
        /// Localisation key used for the dialog title.
        /// </summary>
        protected override string KeyTitle => "InstrumentChart_Print_PrintSetup";

        #endregion

        #endregion
        #region Constructors

        public PrintOptionsPropertyAdapterViewModel(ICommonPropertyRegistry propertyRegistry,
            ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
            // The registry is read only here, so this adapter keeps working with the object it got
            // at construction.
            _printOptions = propertyRegistry.GetProperies<IUIPropertyViewModel>().PrintOptions;
            IsSubGroupVisible = false;
            // Fixed dialog size of 340 by 360 for this adapter.
            DialogWidth = 340;
            DialogHeight = 360;
        }

        #endregion
        #region Methods

        #region Overrides of PropertyAdapterViewModel

        public override void Initialize()
        {
            // Computed once to feed each margin item its last argument. The setters call
            // GetDefaultMargins again when they need to create margins instead of reusing this
            // instance.
            var defaultMargins = _printOptions.GetDefaultMargins();
            // The four margin getters read Margins on each call, so they show values once a setter
            // creates margins.
            AddItems(
                        new NumericPropertyItem(LocalizationRegistry, () => _printOptions.Margins != null ? (double?)_printOptions.Margins.Right : null, value =>
                        {
                            // A null input is ignored, so clearing the field leaves the stored
                            // margin and a null Margins unchanged.
                            if (value != null)
                            {
                                // For example, with Margins null and Right set to 20, Margins
                                // becomes the defaults and then Right becomes 20. Left, bottom and
                                // top keep their default values.
                                if (_printOptions.Margins == null) _printOptions.Margins = _printOptions.GetDefaultMargins();
                                // The cast truncates, so 12.9 is stored as 12.
                                _printOptions.Margins.Right = (int)value.Value;
                            }
                        }, "GlobalSettingsProperty_Printing_Margin_Right", defaultMargins.Right),
                        new NumericPropertyItem(LocalizationRegistry, () => _printOptions.Margins != null ? (double?)_printOptions.Margins.Left : null, value =>
                        {
                            // The left, bottom and top setters repeat the right margin's pattern
                            // of ignoring null, creating defaults lazily and truncating.
                            if (value != null)
                            {
                                if (_printOptions.Margins == null) _printOptions.Margins = _printOptions.GetDefaultMargins();
                                _printOptions.Margins.Left = (int)value.Value;
                            }
                        }, "GlobalSettingsProperty_Printing_Margin_Left", defaultMargins.Left),
                        new NumericPropertyItem(LocalizationRegistry, () => _printOptions.Margins != null ? (double?)_printOptions.Margins.Bottom : null, value =>
                        {
                            if (value != null)
                            {
                                if (_printOptions.Margins == null) _printOptions.Margins = _printOptions.GetDefaultMargins();
                                _printOptions.Margins.Bottom = (int)value.Value;
                            }
                        }, "GlobalSettingsProperty_Printing_Margin_Bottom", defaultMargins.Bottom),
                        new NumericPropertyItem(LocalizationRegistry, () => _printOptions.Margins != null ? (double?)_printOptions.Margins.Top : null, value =>
                        {
                            if (value != null)
                            {
                                if (_printOptions.Margins == null) _printOptions.Margins = _printOptions.GetDefaultMargins();
                                _printOptions.Margins.Top = (int)value.Value;
                            }
                        }, "GlobalSettingsProperty_Printing_Margin_Top", defaultMargins.Top),
                        new EnumPropertyItem(LocalizationRegistry, () => _printOptions.MarginUnits, value => _printOptions.MarginUnits = (MarginUnits)value, "GlobalSettingsProperty_Printing_Margin_Units", GetModels<MarginUnits>()),
                        new GroupTitlePropertyItem(LocalizationRegistry, "GlobalSettingsProperty_Printing_Margin"),
                        new EnumPropertyItem(LocalizationRegistry, () => _printOptions.IsColorPrint ? PrintMode.FullColor : PrintMode.BlackAndWhite, value => _printOptions.IsColorPrint = (PrintMode)value == PrintMode.FullColor, "GlobalSettingsProperty_Printing_PrintMode", GetModels<PrintMode>()),
                        new FontPropertyItem(LocalizationRegistry, () => _printOptions.TitleFont, value => _printOptions.TitleFont = value, "GlobalSettingsProperty_Printing_TitleFont"){NullValue = _printOptions.GetDefaultFont()}
                    );
            // Runs after all eight items have been added.
            base.Initialize();
        }

        #endregion

        #endregion
    }
}
