/*
 * Dialog base for choosing an algorithm adapter by category. Categories are translated once from a
 * key prefix, and choosing a category asks the categorizer for that category's items. Submitting
 * hands the chosen item to SubmitAction, and submit is enabled only while an item is selected.
 * Only the index of the selected category persists through IStatefulAware, saved under the
 * dialog's title key. A category the categorizer does not know leaves Items null instead of
 * failing.
 */
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using Prism.Events;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using System;
using System.Collections.Generic;
using SolnoTix.Algo.Core.Interfaces;

namespace SolnoTix.UI.ViewModels
{
    /// <summary>
    /// Stores the position of the chosen category in Categories, not the category itself.
    /// </summary>
    public class SelectItemViewModelState : GALVENO.UI.Docking.SavedState
    {
        public int SelectedIndex { get; set; }
    }

    public abstract class SelectAlgorithmViewModel<T> : DialogViewModel, IStatefulAware where T : class, IAlgorithmAdapter
    {
        #region Private Fields

        private T _selectedItem;

        private T[] _items;

        private NameValuePair<ItemCategory> _selectedCategory;

        #endregion

        #region Properties
        protected IAlgorithmCategorizer<T> Repository { get; }

        public T SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                Set(ref _selectedItem, value);

                // Submit depends on SelectedItem, so its enabled state is re-queried on every
                // assignment.
                SubmitCommand.RaiseCanExecuteChanged();
            }
        }

        public T[] Items
        {
            get { return _items; }
            set { Set(ref _items, value); }
        }

        public NameValuePair<ItemCategory>[] Categories { get; }

        public NameValuePair<ItemCategory> SelectedCategory
        {
            get { return _selectedCategory; }
            // The callback reloads Items for the newly chosen category.
            set { Set(ref _selectedCategory, value, OnSelectedCategoryChanged); }
        }

        public Action<T> SubmitAction { get; set; }

        #endregion
        #region Constructors
        protected SelectAlgorithmViewModel(
            IAlgorithmCategorizer<T> repository,
            ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator, 
            string localizationPrefix)
            : base(localizationRegistry, eventAggregator)
        {
            Repository = repository;
            // SelectedIndex indexes into this array, so its order must match between saving and
            // restoring.
            Categories = LocalizationRegistry.CurrentProvider.GetTranslation<ItemCategory>(localizationPrefix);
        }

        #endregion

        #region Overrides of DialogViewModel

        protected override bool CanSubmit()
        {
            return base.CanSubmit() && SelectedItem != null;
        }

        protected override void OnSubmit()
        {
            base.OnSubmit();

            // Runs after the base submit; a null SubmitAction just skips the hand-off.
            SubmitAction?.Invoke(SelectedItem);
        }

        #endregion

        #region Utilities

        protected void OnSelectedCategoryChanged()
        {
            try
            {
                Items = Repository.GetObjects(_selectedCategory.Value);
            }
            catch (KeyNotFoundException)
            {
                // An unknown category empties the list rather than letting the lookup failure
                // escape.
                Items = null;
            }
        }

        #endregion

        #region Implementation of IStatefulAware
        /// <summary>
        /// Replaced by the restored object, so later saves write into the instance that was
        /// restored.
        /// </summary>
        private SelectItemViewModelState _state = new SelectItemViewModelState();

        string IStatefulAware.Key
        {
            // Uses the title's localization key, so derived dialogs with different titles save to
            // different slots.
            get { return KeyTitle; }
        }

        void IStatefulAware.RestoreState(object state)
        {
            var restoredState = state as SelectItemViewModelState ?? new SelectItemViewModelState();
            _state = restoredState;

            // A default state gives index 0; a negative index leaves no category selected;
            // an index past the current categories throws.
            if (restoredState.SelectedIndex >= 0)
                SelectedCategory = Categories[restoredState.SelectedIndex];
        }

        object IStatefulAware.GetCurrentState(GetStateAction action)
        {
            // IndexOf returns -1 when nothing is selected, which RestoreState treats as no selection.
            _state.SelectedIndex = Categories.IndexOf(SelectedCategory);

            return _state;
        }

        #endregion

    }
}
