/*
 * Creates a GridModel for the given id, attaches it as a child of the model and returns what
 * AddChild returns.
 */
using GALVENO.UI.Interfaces;
using GALVENO.UI.Workspaces;

namespace GALVENO.UI.ViewModels.Panels
{
    public static class GridModelHelper
    {
        public static IGridAware AddGrid(this ViewModelBase model, string id, ICommonGridPropertyViewModel propertyViewModel = null)
        {
            return model.AddChild(new GridModel(id, propertyViewModel));
        }

    }
}
