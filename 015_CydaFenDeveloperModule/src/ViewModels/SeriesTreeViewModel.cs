using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GALVENO.UI.ViewModels;
using CydaFen.DeveloperModule.Business.QuoteStorage;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.ViewModels;

namespace CydaFen.DeveloperModule.ViewModels
{
    /// <summary>
    /// A data source tree for the instruments and series
    /// </summary>
    public class SeriesTreeViewModel : ViewModelBase
	{
		/// <summary>
		/// SelectedItem is typed as object because the tree holds nodes of more than one type.
		/// </summary>
		private object _selectedItem;

		/// <summary>
		/// Owners such as the select dialog listen to this event to re-evaluate their commands.
		/// </summary>
		public event EventHandler SelectedItemChanged;

		/// <summary>
		/// Constructor
		/// </summary>
		public SeriesTreeViewModel(ITradeDataProvider dataProvider, IListItemFactory listItemFactory)
		{
			// The instruments and intervals are read once, when the tree is built. Instruments
			// added to the provider later do not appear until a new tree is created.
			Instruments = new ObservableCollection<InstrumentView>(dataProvider.GetInstruments().Select(e => new InstrumentView(e)).ToArray());
			Intervals = listItemFactory.CreateIntervals();
		}

		/// <summary>
		/// Intervals to use for the explorer
		/// </summary>
		public IEnumerable<IntervalInfo> Intervals { get; private set; }

		/// <summary>
		/// Instruments
		/// </summary>
		public IList<InstrumentView> Instruments { get; private set; }

		/// <summary>
		/// Currently selected item
		/// </summary>
		public object SelectedItem
		{
			get { return _selectedItem; }
			set { Set(ref _selectedItem, value, OnSelectedItemChanged); }
		}

		/// <summary>
		/// Context menu to use.
		/// </summary>
		public object ContextMenu { get; set; }

		private void OnSelectedItemChanged()
		{
		    SelectedItemChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
