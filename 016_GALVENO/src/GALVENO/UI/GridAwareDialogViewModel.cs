using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.GridView;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using GALVENO.UI.ViewModels.Dialogs;
using GALVENO.UI.Workspaces;
using SolnoTix.Controls;
using Prism.Events;

namespace GALVENO.UI
{
    /// <summary>
    /// Dialog that shows a grid: keeps the grid layout (<see cref="GridState"/>) under
    /// <see cref="GridId"/> so workspaces save it, and can put the columns back to their defaults.
    /// </summary>
    public abstract class GridAwareDialogViewModel : DialogViewModel, IGridAware
    {
        private GridState _gridState;

        protected GridAwareDialogViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator)
            : base(localizationRegistry, eventAggregator)
        {
            RestoreDefaultsCommand = new DelegateCommandEx<IGridView>(OnRestoreDefaultsCommand, CanRestoreDefaultsCommand);
        }

        /// <summary>
        /// Gets the id the grid layout is kept under.
        /// </summary>
        public abstract string GridId { get; }

        /// <summary>
        /// Gets or sets the grid layout.
        /// </summary>
        public GridState GridState
        {
            get { return _gridState; }
            set { Set(ref _gridState, value, OnGridStateChanged); }
        }

        /// <summary>
        /// Gets the settings page of the grid; null when the grid has none.
        /// </summary>
        public virtual ICommonGridPropertyViewModel PropertyModel => null;

        /// <summary>
        /// Gets the command that puts the grid's columns back to their defaults.
        /// </summary>
        public IDelegateCommand<IGridView> RestoreDefaultsCommand { get; }

        /// <summary>
        /// Called after a new layout was set.
        /// </summary>
        protected virtual void OnGridStateChanged()
        {
        }

        /// <summary>
        /// Gives the default layout of <paramref name="grid"/>.
        /// </summary>
        protected virtual void SetDefaultGridState(GridState state, IGridView grid)
        {
            state.SetDefault(grid.Columns);
        }

        private bool CanRestoreDefaultsCommand(IGridView grid)
        {
            return PropertyModel != null;
        }

        private void OnRestoreDefaultsCommand(IGridView grid)
        {
            PropertyModel.Restore(this, grid, SetDefaultGridState);
        }
    }
}
