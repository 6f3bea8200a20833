/*
 * Collects a new trigger value for an indicator order in a dialog and allows submission only once
 * a value is present. The constructor turns the price's decimal-place count into a number format
 * and a price increment, both exposed for binding. Setting TriggerValue re-queries SubmitCommand,
 * so CanSubmit is re-evaluated. CanSubmit requires both the base check and a non-null value. The
 * IDataErrorInfo indexer reports a localized empty-value message only for TriggerValue.
 */
using System.ComponentModel;
using System.Globalization;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using SolnoTix;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Controls;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using SolnoTix.TerminalModule.Views.Docking;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    public class ChangeIndicatorOrderTriggerValueViewModel : DialogViewModel, IDataErrorInfo
    {
        private decimal? _triggerValue;
        private NumberFormatInfo _triggerPriceFormatInfo;
        private decimal _triggerPriceIncrement;

        internal const string TriggerPriceEmptyErrorKey = "MarketOrder_AttachedOrder_RateEmpty_Error";

        /// <summary>
        /// Compared with columnName in the indexer, so validation fires only for the TriggerValue
        /// binding.
        /// </summary>
        internal static readonly string TriggerValuePropertyName = IxneDor.Helpers.PropertyName.For<ChangeIndicatorOrderTriggerValueViewModel>(p => p.TriggerValue);

        public decimal? TriggerValue
        {
            get { return _triggerValue; }
            set
            {
                Set(ref _triggerValue, value);
                // Re-queried after Set so the submit button enables as soon as a value is typed
                // and disables when it is cleared.
                SubmitCommand.RaiseCanExecuteChanged();
            }
        }

        public NumberFormatInfo TriggerPriceFormatInfo
        {
            get { return _triggerPriceFormatInfo; }
            set { Set(ref _triggerPriceFormatInfo, value); }
        }
        
        public decimal TriggerPriceIncrement
        {
            get { return _triggerPriceIncrement; }
            set { Set(ref _triggerPriceIncrement, value); }
        }

        public override GALVENO.UI.Core.ViewType ViewType
        {
            get { return TerminalDialogViews.ChangeIndicatorOrderTriggerValue; }
        }

        public ChangeIndicatorOrderTriggerValueViewModel(int priceDecimalPlaces, ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator) 
            : base(localizationRegistry, eventAggregator)
        {
            TriggerPriceFormatInfo = DataFormatter.GetNumberFormat(priceDecimalPlaces);
            // Derived from the same decimal-place count as the format, so the increment matches
            // the precision shown.
            TriggerPriceIncrement = PipsHelper.ToPipSize(priceDecimalPlaces);
        }

        protected override bool CanSubmit()
        {
            if (!base.CanSubmit())
            {
                return false;
            }

            // Only null blocks submission; zero and negative values are accepted here.
            return TriggerValue.HasValue;
        }
        
        #region IDataErrorInfo Members

        public string this[string columnName]
        {
            get
            {
                if (columnName == TriggerValuePropertyName)
                {
                    if (!TriggerValue.HasValue)
                    {
                        // Only a missing value is an error; every decimal value yields an empty
                        // string.
                        return GetString(TriggerPriceEmptyErrorKey);
                    }
                }

                return string.Empty;
            }
        }

        public string Error
        {
            // No object-level error is ever reported.
            get { return null; }
        }

        #endregion
    }
}
