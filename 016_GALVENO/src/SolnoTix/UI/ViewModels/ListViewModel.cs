using System.Collections.Specialized;
using IxneDor.Helpers;
using GALVENO.UI.Business;
using SolnoTix.UI.Business;
using Microsoft.Practices.Prism.Events;

namespace SolnoTix.UI.ViewModels
{
    /// <summary>
    /// Base class for list based view models.
    /// </summary>
    public abstract class ListViewModel<TView, TState> : StatefulGridViewModel<TState> where TState : class, new()
    {
        /// <summary>
        /// Fixed default size of a list view; the overrides below always return these values.
        /// </summary>
        private const double DefaultWidth = 700.0;
        private const double DefaultHeight = 500.0;

        /// <summary>
        /// The selected item property name
        /// </summary>
        protected static readonly string SelectedItemPropertyName = PropertyName.For<ListViewModel<TView, TState>>(p => p.SelectedItem);        
        private static readonly string HasSelectionPropertyName = PropertyName.For<ListViewModel<TView, TState>>(p => p.HasSelection);

        private TView _selectedItem;

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        public ViewModelObservableCollection<TView> Items { get; private set; }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>
        /// The selected item.
        /// </value>
        public TView SelectedItem
        {
            get { return _selectedItem; }
            // HasSelection is raised along with SelectedItem because it is derived from the
            // selected item.
            set { Set(ref _selectedItem, value, OnSelectedItemChanged, SelectedItemPropertyName, HasSelectionPropertyName); }
        }

        /// <summary>
        /// The has items property name
        /// </summary>
        protected static readonly string HasItemsPropertyName = PropertyName.For<ListViewModel<TView, TState>>(p => p.HasItems);        

        private bool _hasItems;

        /// <summary>
        /// Gets a value indicating whether this instance has items.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has items; otherwise, <c>false</c>.
        /// </value>
        public bool HasItems
        {
            get { return _hasItems; }
            // The setter is private; HasItems is kept in step only by the collection-change
            // handler.
            private set { Set(ref _hasItems, value, HasItemsPropertyName); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has selection.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has selection; otherwise, <c>false</c>.
        /// </value>
        public bool HasSelection { get { return _selectedItem != null; } }

        /// <summary>
        /// Gets the width of the view.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        public override double Width
        {
            get { return DefaultWidth; }
        }

        /// <summary>
        /// Gets the height of the view.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        public override double Height
        {
            get { return DefaultHeight; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ListViewModel&lt;TView&gt;" /> class.
        /// </summary>
        /// <param name="localizationRegistry">The localization registry.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        protected ListViewModel(IxneDor.Interfaces.Localization.ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator = null)
            : base(localizationRegistry, eventAggregator)
        {
            Items = new ViewModelObservableCollection<TView>();
            // Subscribed before items can be added, so HasItems follows every change made
            // afterwards.
            Items.CollectionChanged += OnItemsCollectionChanged;
            AddModel(Items);
        }

        /// <summary>
        /// Handles the CollectionChanged event of the Items control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Overrides should call the base, or HasItems stops following the collection.
            HasItems = Items.Count > 0;
        }

        /// <summary>
        /// Called when [selected item changed].
        /// </summary>        
        protected virtual void OnSelectedItemChanged()
        {
        }
    }
}
