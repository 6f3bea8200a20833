/*
 * Child view model that holds one grid's id and saved GridState and offers restore-defaults and
 * edit commands. Both commands depend on the optional property view model. EditCommand is taken
 * from it and is null without it, and restore defaults is enabled only when it is present.
 */
using GALVENO.UI.Interfaces;
using GALVENO.UI.Workspaces;

namespace GALVENO.UI.ViewModels.Panels
{
    using GALVENO.UI.GridView;
    using GALVENO.UI.Commands;
    using SolnoTix.Controls;
    
    public class GridModel : ViewModelBase, IGridAware
    {
        private GridState _gridState;
        public IDelegateCommand<IGridView> RestoreDefaultsCommand { get; private set; }
        public IDelegateCommand EditCommand { get; private set; }

        public string GridId { get; }
        public GridState GridState {
            get
            {
                return _gridState;
            }
            set
            {
                Set(ref _gridState, value,OnGridStateChanged);
            }
        }
        public ICommonGridPropertyViewModel PropertyModel { get;  }

        public GridModel(string id, ICommonGridPropertyViewModel propertyViewModel = null)
        {
            GridId = id;
            PropertyModel = propertyViewModel;
            RestoreDefaultsCommand = new DelegateCommandEx<IGridView>(OnRestoreDefaultsCommand, CanRestoreDefaultsCommand);
            EditCommand = propertyViewModel?.EditCommand;
        }

        private bool CanRestoreDefaultsCommand(IGridView arg)
        {
            return PropertyModel != null;
        }

        private void OnRestoreDefaultsCommand(IGridView grid)
        {
            // The property model performs the restore and receives SetDefaultGridState as a
            // callback, so derived grids supply their defaults by overriding it.
            PropertyModel.Restore(this, grid, SetDefaultGridState);
        }

        protected virtual void SetDefaultGridState(GridState state,IGridView grid)
        {

        }

        protected virtual void OnGridStateChanged()
        {

        }
    }
}
