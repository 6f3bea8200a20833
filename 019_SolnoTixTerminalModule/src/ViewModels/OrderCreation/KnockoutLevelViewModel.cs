/*
 * Holds the knockout-level choice on an order form: the list of allowed levels, the selected
 * level, its display text and whether the selection is valid. Setting SelectedKnockoutLevel,
 * directly or through SetKnockoutLevelValueCommand, refreshes the formatted text and raises amount
 * and validity notifications. Replacing KnockoutLevels keeps a selection that sat on the old first
 * entry pinned to the new first entry. Validation accepts any amend ticket; otherwise it requires
 * a selected level that appears in KnockoutLevels, and the error text is attached to the
 * SelectedKnockoutLevelValue column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.DataObjects;
using JetBrains.Annotations;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public class KnockoutLevelViewModel : AmountAwareViewModel
    {
        /// <summary>
        /// Localization key for the invalid-level message used both for KnockoutLevelInvalidValue
        /// and for the column error.
        /// </summary>
        private const string InvalidKnockoutLevelKey = "Knockout_Level_Invalid";
        private bool _isKoLevelDropDownOpen;
        private decimal? _selectedKnockoutLevel;
        private string _selectedKnockoutLevelValue;
        private bool _isKnockoutLevelVisible;
        private ItemModelExtended<decimal>[] _knockoutLevels = new ItemModelExtended<decimal>[0];

        public bool IsKnockoutAmendTicket { get; set; }

        public string KnockoutLevelInvalidValue { get; set; }

        public IDelegateCommand<decimal?> SetKnockoutLevelValueCommand { get; }

        public bool IsKoLevelDropDownOpen
        {
            get { return _isKoLevelDropDownOpen; }
            set { Set(ref _isKoLevelDropDownOpen, value); }
        }

        public decimal? SelectedKnockoutLevel
        {
            get
            {
                return _selectedKnockoutLevel;
            }
            set
            {
                // Set returns true only when the value actually changed, so reassigning the same
                // level triggers no formatting or notifications.
                if (Set(ref _selectedKnockoutLevel, value))
                {
                    OnValueChanged();
                }
            }
        }

        public string SelectedKnockoutLevelValue
        {
            get { return _selectedKnockoutLevelValue; }
            set { Set(ref _selectedKnockoutLevelValue, value); }
        }

        public bool IsKnockoutLevelVisible
        {
            get { return _isKnockoutLevelVisible; }
            set { Set(ref _isKnockoutLevelVisible, value); }
        }

        public ItemModelExtended<decimal>[] KnockoutLevels
        {
            get { return _knockoutLevels; }
            // Notifications run only when the array reference changes and a level is selected;
            // with no selection the new list is stored silently.
            set
            {
                ItemModelExtended<decimal>[] previousValues = _knockoutLevels;
                if (Set(ref _knockoutLevels, value))
                {
                    if (SelectedKnockoutLevel.HasValue)
                    {
                        // The first entries are compared only when both arrays have one.
                        if (previousValues.Length > 0 && value.Length > 0 && previousValues[0].Value == SelectedKnockoutLevel.Value)
                        {
                            SelectedKnockoutLevel = value[0].Value;
                        }
                        // Raised even when the selection is unchanged, because the text's validity
                        // depends on the new list.
                        OnPropertyChanged("SelectedKnockoutLevelValue");
                        RaiseAmountChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Compares the count, then only the first and last values; equal-length lists that match
        /// at both ends count as equal whatever lies between them.
        /// </summary>
        public bool IsKnockoutLevelsEquals(IList<decimal> newLevels)
        {
            int size = newLevels.Count;
            if (_knockoutLevels.Length != size)
            {
                return false;
            }

            if (size == 0)
            {
                return true;
            }

            // Both lists are non-empty here.
            if (_knockoutLevels[0].Value != newLevels[0])
            {
                return false;
            }

            if (_knockoutLevels[size - 1].Value != newLevels[size - 1])
            {
                return false;
            }

            return true;
        }

        public KnockoutLevelViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator, ApiMarketInformationDTO market)
            : base(localizationRegistry, eventAggregator)
        {
            // Resolved once here, so this property keeps the language active at construction; the
            // column error in the indexer is looked up again on each call.
            KnockoutLevelInvalidValue = GetString(InvalidKnockoutLevelKey, false);
            IsKnockoutLevelVisible = false;
            SetKnockoutLevelValueCommand = new DelegateCommandEx<decimal?>(OnSetKnockoutLevelValueCommand);
            Market = market;
        }

        /// <summary>
        /// Runs when a level is picked from the drop-down: it stores the level, closes the
        /// drop-down and asks for revalidation.
        /// </summary>
        public void OnSetKnockoutLevelValueCommand(decimal? level)
        {
            SelectedKnockoutLevel = level;
            IsKoLevelDropDownOpen = false;
            RaiseValidityChanged();
        }

        public override bool IsValid
        {
            get
            {
                return IsKnockoutLevelValid();
            }
        }

        /// <summary>
        /// Only the SelectedKnockoutLevelValue column gets the knockout error; every other column
        /// falls through to the base validation.
        /// </summary>
        public override string this[string columnName]
        {
            get
            {
                if (columnName == "SelectedKnockoutLevelValue" && !IsKnockoutLevelValid())
                {
                    return GetString(InvalidKnockoutLevelKey, false);
                }

                return base[columnName];
            }
        }

        /// <summary>
        /// An amend ticket is always valid; otherwise a missing selection is invalid, and a present
        /// one must equal the Value of some entry in KnockoutLevels.
        /// </summary>
        public bool IsKnockoutLevelValid()
        {
            if (IsKnockoutAmendTicket)
            {
                return true;
            }

            if (!SelectedKnockoutLevel.HasValue)
            {
                return false;
            }

            ItemModelExtended<decimal> level = KnockoutLevels.FirstOrDefault(value => value.Value == SelectedKnockoutLevel.Value);
            return level != null;
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            // The column error text is localized, so the binding is re-read to pick up the new
            // language.
            OnPropertyChanged("SelectedKnockoutLevelValue");
        }

        /// <summary>
        /// The text is empty when no level is selected; otherwise the market formats it, and a
        /// missing Market or a null formatted result falls back to the decimal's ToString.
        /// </summary>
        private void OnValueChanged()
        {
            SelectedKnockoutLevelValue = SelectedKnockoutLevel == null
                ? string.Empty
                : Market?.FormatKnockoutLevel(SelectedKnockoutLevel.Value) ?? SelectedKnockoutLevel.ToString();
            RaiseAmountChanged();
            RaiseValidityChanged();
        }
    }
}
