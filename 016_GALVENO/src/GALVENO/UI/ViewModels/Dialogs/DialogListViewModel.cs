using IxneDor.Interfaces.Localization;
using GALVENO.UI.Business;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using Prism.Events;

namespace GALVENO.UI.ViewModels.Dialogs
{
	/// <summary>
	/// Parent class for dialog view models.
	/// </summary>
	public class DialogListViewModel<T> : DialogViewModel
    {
        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        public ViewModelObservableCollection<T> Items { get; private set; }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>
        /// The selected item.
        /// </value>
        public T SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                Set(ref _selectedItem, value, OnSelectedItemChanged);
            }
        }

        /// <summary>
        /// The selected item.
        /// </summary>
        private T _selectedItem;

        /// <summary>
        /// Gets the delete row command.
        /// </summary>
        /// <value>
        /// The delete row command.
        /// </value>
        public IDelegateCommand DeleteRowCommand { get; private set; }

	    public IDelegateCommand ClearCommand { get; private set; }

		/// <summary>
        /// Initializes a new instance of the <see cref="DialogListViewModel{T}" /> class.
        /// </summary>
        /// <param name="localizationRegistry">The localization registry.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        public DialogListViewModel(
            ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator)
            : base(localizationRegistry, eventAggregator)
        {
            Items = new ViewModelObservableCollection<T>();
            // Registers the collection with the base view model through AddModel.
            AddModel(Items);
			
            DeleteRowCommand = new DelegateCommandEx(OnDeleteRowCommand, CanDeleteRowCommand);
	        // Clear has no can-execute check, so it is always enabled, even when the list is
	        // empty.
	        ClearCommand = new DelegateCommandEx(OnClearCommand, null);
        }

	    private void OnClearCommand()
	    {
		    Items.Clear();
	    }

	    /// <summary>
		/// Determines whether this instance can execute delete row command.
		/// </summary>
		/// <returns>
		///   <c>true</c> if this instance can execute delete row command; otherwise, <c>false</c>.
		/// </returns>
		private bool CanDeleteRowCommand()
        {
            // Deletion is enabled only while a row is selected.
            return SelectedItem != null;
        }

        /// <summary>
        /// Called when [delete row command].
        /// </summary>
        private void OnDeleteRowCommand()
        {
            if (SelectedItem != null)
            {
                // SelectedItem is not reset here; it changes only if the bound view clears it.
                Items.Remove(SelectedItem);
            }
        }

        /// <summary>
        /// Called when [selected item changed].
        /// </summary>
        protected virtual void OnSelectedItemChanged()
        {
            // Overrides must keep this call or the Delete button state goes stale.
            DeleteRowCommand.RaiseCanExecuteChanged();
        }
    }
}
