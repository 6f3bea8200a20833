/*
 * Base view model for a list with one selected item. The collection is created and watched only by
 * the constructor that takes a localization registry. Its CollectionChanged handler keeps HasItems
 * in step with the item count, and OnClose removes that handler. Derived classes react to
 * selection by overriding OnSelectedItemChanged.
 */
using GALVENO.UI.Business;
using IxneDor.Interfaces.Localization;
using Prism.Events;
using System.Collections.Specialized;

namespace GALVENO.UI.ViewModels
{
    public class ListViewModel<TView> : ViewModelBase
    {
        private TView _selectedItem;
        private bool _hasItems;

        public ViewModelObservableCollection<TView> Items { get; protected set; }

        public TView SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                // Set returns true only when the value changed; HasSelection has no setter and
                // reads the same field, so its change is raised here.
                if (Set(ref _selectedItem, value, OnSelectedItemChanged))
                {
                    OnPropertyChanged(() => HasSelection);
                }
            }
        }

        public bool HasItems
        {
            get => _hasItems;
            private set => Set(ref _hasItems, value);
        }

        public bool HasSelection
        {
            get
            {
                return _selectedItem != null;
            }
        }



        //--------------------------------------------------
        protected ListViewModel()
        //--------------------------------------------------
        {
        }

        protected ListViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator)
            : base(localizationRegistry, eventAggregator)
        {
            Items = new ViewModelObservableCollection<TView>();
            Items.CollectionChanged += OnItemsCollectionChanged;

            AddModel(Items);
        }

        public override void OnClose()
        {
            Items.CollectionChanged -= OnItemsCollectionChanged;
            base.OnClose();
        }

        /// <summary>
        /// Recomputed on every kind of change, including Reset, so clearing the collection sets
        /// HasItems to false.
        /// </summary>
        protected virtual void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            HasItems = Items.Count > 0;
        }

        protected virtual void OnSelectedItemChanged()
        {
        }

        protected bool IsNotEmptyItems()
        {
            return HasItems;
        }

        protected bool IsItemSelected()
        {
            return _selectedItem != null;
        }
    }
}
