using GALVENO.UI.ViewModels;
using GALVENO.UI.Workspaces;
using IxneDor.Helpers;
using GALVENO.UI.Docking;
using GALVENO.UI.GridView;
using GALVENO.UI.Interfaces;
using SolnoTix.Controls;
using SolnoTix.Controls.Commands;
using SolnoTix.UI.Business.WorkSpace;
using SolnoTix.UI.ViewModels.Properties;
using Microsoft.Practices.Prism.Events;
using GALVENO.UI.Commands;

namespace SolnoTix.UI.ViewModels
{
    /// <summary>
    /// Base class for a workspace aware UI model
    /// </summary>
    public abstract class StatefulGridViewModel<TState> : StatefulViewModel<TState>, IGridAware where TState : class, new()
    {

        /// <summary>
        /// The grid state property name
        /// </summary>
        protected static readonly string GridStatePropertyName = PropertyName.For<StatefulGridViewModel<TState>>(p => p.GridState);

        

        private GridState _gridState;

        /// <summary>
        /// Gets the grid id.
        /// </summary>
        /// <value>
        /// The grid id.
        /// </value>
        public abstract string GridId { get; }

        /// <summary>
        /// Gets or sets the grid state.
        /// </summary>
        /// <value>
        /// The state of the grid.
        /// </value>
        public GridState GridState
        {
            get { return _gridState; }
            // OnGridStateChanged runs through Set, so derived models can react whenever a new
            // state is assigned.
            set { Set(ref _gridState, value, OnGridStateChanged, GridStatePropertyName); }
        }


        /// <summary>
        /// Gets the restore defaults command.
        /// </summary>
        /// <value>
        /// The restore defaults command.
        /// </value>
        public IDelegateCommand<IGridView> RestoreDefaultsCommand { get; private set; }

        /// <summary>
        /// Gets the property model.
        /// </summary>
        /// <value>
        /// The property model.
        /// </value>
        public virtual ICommonGridPropertyViewModel PropertyModel
        {
            get { return null; }
        }

        /// <summary>
        /// Determines whether this instance [can execute restore defaults command] the specified arg.
        /// </summary>
        /// <param name="arg">The arg.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can execute restore defaults command] the specified arg; otherwise, <c>false</c>.
        /// </returns>
        private bool CanRestoreDefaultsCommand(IGridView arg)
        {
            // Restore is offered only when a derived model provides a property model; the base
            // returns null, so it stays disabled.
            return PropertyModel != null;
        }

        /// <summary>
        /// Called when [restore defaults command].
        /// </summary>
        /// <param name="grid">The grid.</param>
        private void OnRestoreDefaultsCommand(IGridView grid)
        {
            // Nothing is reset when the property model refuses to restore defaults.
            if (!PropertyModel.RestoreDefault())
                return;

            // The same state object is cleared and then set again so that Set sees two real
            // changes and listeners rebind to the reset values.
            var gridState = this._gridState;
            GridState = null;
            SetDefaultGridState(gridState, grid);
            GridState = gridState;
            // After the state is reset, the columns are fitted to their content and none stay
            // frozen.
            grid.SizeAllColumnsFitCommand.Execute();
            grid.FrozenColumnCount = 0;
        }

        /// <summary>
        /// Sets the default grid state.
        /// </summary>
        /// <param name="gridState">State of the grid.</param>
        /// <param name="grid">The grid.</param>
        protected virtual void SetDefaultGridState(GridState gridState, IGridView grid)
        {
            // The default comes from the grid's current columns, so it needs a live grid view.
            gridState.SetDefault(grid.Columns);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StatefulGridViewModel&lt;TState&gt;" /> class.
        /// </summary>
        /// <param name="localizationRegistry">The localization registry.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        protected StatefulGridViewModel(IxneDor.Interfaces.Localization.ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator = null)
            : base(localizationRegistry, eventAggregator)
        {
            // The command's can-execute check follows whether a property model exists.
            RestoreDefaultsCommand = new DelegateCommandEx<IGridView>(OnRestoreDefaultsCommand, CanRestoreDefaultsCommand);
        }

        /// <summary>
        /// Call when the grid state changes.
        /// </summary>        
        protected virtual void OnGridStateChanged()
        {
            
        }
    }
}
