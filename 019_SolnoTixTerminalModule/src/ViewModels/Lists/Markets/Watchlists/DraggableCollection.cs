/*
 * Watchlist rows that accept a drop at a position and persist the new order through the supplied
 * save action.
 */
using GALVENO.UI.Business;
using SolnoTix.Controls.GridView;
using System;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Markets.Watchlists
{
    public class DraggableCollection : ViewModelObservableCollection<InstrumentDataRow>, IDraggableCollection
    {
        private readonly Action _saveAction;

        public DraggableCollection(Action saveAction) => _saveAction = saveAction;

        public void Drop(object item, int index)
        {
            var viewModel = (InstrumentDataRow)item;

            // A row already present is moved from its current index, and any other is inserted;
            // non-row items make the cast throw. The save action runs after every drop.
            if (Contains(viewModel))
                this.MoveItem(IndexOf(viewModel), index);
            else
                Insert(index, viewModel);

            _saveAction();
        }
    }
}
