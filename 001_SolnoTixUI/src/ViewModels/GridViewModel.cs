/*
 * Abstract base for list view models whose grid layout is held in a GridState that can be reset to
 * defaults. The restore command is enabled only when a subclass supplies a property model. Running
 * it hands this view model, the grid and SetDefaultGridState as a callback to that model's
 * Restore. Subclasses react to a new state by overriding OnGridStateChanged, which is passed to
 * SetProperty as the change callback.
 */
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.GridView;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using GALVENO.UI.Workspaces;
using SolnoTix.Controls;
using Prism.Events;
using Prism.Mvvm;

namespace SolnoTix.UI.ViewModels
{
    public abstract class GridViewModel<T> : ListViewModel<T>, IGridAware
    {
        public abstract string GridId { get;  }

        private GridState _gridState;
        public IDelegateCommand<IGridView> RestoreDefaultsCommand { get; }
        public GridState GridState { get { return _gridState; } set { SetProperty(ref _gridState, value, OnGridStateChanged); } }
        /// <summary>
        /// Returning null keeps RestoreDefaultsCommand disabled, so a subclass must override this
        /// to offer restoring.
        /// </summary>
        public virtual ICommonGridPropertyViewModel PropertyModel => null;

        protected GridViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator) : base(localizationRegistry, eventAggregator)
        {
            RestoreDefaultsCommand = new DelegateCommandEx<IGridView>(OnRestoreDefaultsCommand, CanRestoreDefaultsCommand);
        }

        private bool CanRestoreDefaultsCommand(IGridView arg)
        {
            return PropertyModel != null;
        }

        private void OnRestoreDefaultsCommand(IGridView grid)
        {
            // Restore gets SetDefaultGridState as a callback, so an override of that method
            // changes what restoring yields.
            PropertyModel.Restore(this, grid, SetDefaultGridState);
        }

        protected virtual void SetDefaultGridState(GridState state, IGridView grid)
        {
            state.SetDefault(grid.Columns);
        }

        protected virtual void OnGridStateChanged()
        {
        }

        protected static void SetColumnVisibility(GridState state, string columnName, bool isVisible)
        {
            // For example, isVisible false only sets the hidden flag and leaves the user's
            // visibility setting unchanged.
            state.SetIsHiddenColumn(columnName, !isVisible);
            if (isVisible)
            {
                // if the column (settings) is to be shown then we have to change the user
                // setting too, so that the set will be effective!
                state.SetColumnVisibility(columnName, true);
            }
        }
    }
}
