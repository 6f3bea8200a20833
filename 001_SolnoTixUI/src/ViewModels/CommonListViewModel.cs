/*
 * Holds a view's item list, the selected item and two flags derived from them. The localizing
 * constructor creates Items and subscribes to its changes, so HasItems is recomputed from the
 * count after each one. HasSelection stores nothing and just checks the selected item for null.
 */
using System.Linq.Expressions;
using IxneDor.Helpers;
using GALVENO.UI.Business;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels;
using SolnoTix.UI.Business;
using Microsoft.Practices.Prism.Events;


namespace SolnoTix.UI.ViewModels
{
    public class CommonListViewModel<TView> : ViewModelBase
    {
        public static readonly string SelectedItemPropertyName = PropertyName.For<CommonListViewModel<TView>>(p => p.SelectedItem);
        private TView _selectedItem;
        protected static readonly string HasItemsPropertyName = PropertyName.For<CommonListViewModel<TView>>(p => p.HasItems);
        private bool _hasItems;
        private static readonly string HasSelectionPropertyName = PropertyName.For<CommonListViewModel<TView>>(p => p.HasSelection);


		public ViewModelObservableCollection<TView> Items
		{
			get;
			protected set;
		}

		public TView SelectedItem {
			get {
				return _selectedItem;
			}
			set {
				// HasSelectionPropertyName is passed alongside SelectedItemPropertyName because
				// HasSelection has no field of its own and changes with _selectedItem.
				Set(ref _selectedItem, value, OnSelectedItemChanged, SelectedItemPropertyName, HasSelectionPropertyName);
			}
		}

		public bool HasItems {
			get {
				return _hasItems;
			}
			private set {
				Set(ref _hasItems, value, HasItemsPropertyName);
			}
		}

		public bool HasSelection {
			get {
				return _selectedItem != null;
			}
		}

		
		protected CommonListViewModel()
		{ }


		protected CommonListViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator)
			:base(localizationRegistry, eventAggregator)
		{
			Items = new ViewModelObservableCollection<TView>();
			// The subscription is made before any item can be added, so no change is missed.
			Items.CollectionChanged += OnItemsCollectionChanged;

			AddModel(Items);
		}

		protected virtual void OnItemsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// Removing the last item makes Count 0, so HasItems becomes false.
			HasItems = Items.Count > 0;
		}


		/// <summary>
		/// Given to Set as the callback for SelectedItem; it does nothing unless a subclass
		/// overrides it.
		/// </summary>
		protected virtual void OnSelectedItemChanged()
		{
		}
	}
}
