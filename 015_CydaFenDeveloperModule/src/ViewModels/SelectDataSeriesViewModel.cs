/*
 * Dialog that lets the user pick one data series from a tree of instruments and their series.
 * Submit is enabled only when the tree's current selection is a DataSeries. The tree's
 * SelectedItemChanged event re-queries that condition on every selection change.
 */
using System;
using GALVENO.UI.ViewModels.Dialogs;
using CydaFen.DeveloperModule.Business.QuoteStorage;
using SolnoTix.Charts.Interfaces;
using IxneDor.Interfaces.Localization;

namespace CydaFen.DeveloperModule.ViewModels
{
    /// <summary>
    /// View model for the select data series dialog
    /// </summary>
    public class SelectDataSeriesViewModel : DialogViewModel, ISelectDataSeriesViewModel
	{
	    /// <summary>
        /// Constructor
        /// </summary>
        public SelectDataSeriesViewModel(ILocalizationRegistry localizationRegistry, ITradeDataProvider dataProvider, IListItemFactory listItemFactory) : base(localizationRegistry)
        {
            // The tree is built once from the data provider's instruments. The handler subscribed
            // next keeps SubmitCommand in step with the tree's selection.
            SeriesTree = new SeriesTreeViewModel(dataProvider, listItemFactory);
            SeriesTree.SelectedItemChanged += SeriesTreeSelectedItemChanged;
		}

	    private void SeriesTreeSelectedItemChanged(object sender, EventArgs e)
        {
            SubmitCommand.RaiseCanExecuteChanged();
        }

        protected override string KeyTitle => "SelectDataSeriesViewModel_Title";

        /// <summary>
        /// Series tree on the left side
        /// </summary>
        public SeriesTreeViewModel SeriesTree { get; }

	    /// <summary>
	    /// Currently selected series
	    /// </summary>
	    public DataSeries SelectedSeries { get { return SeriesTree.SelectedItem as DataSeries; } }

	    /// <inheritdoc />
	    protected override bool CanSubmit()
		{
			// Selecting an instrument node instead of a series makes the as-cast return null,
			// which keeps submit disabled.
			return base.CanSubmit() && SelectedSeries != null;
		}
	}
}
