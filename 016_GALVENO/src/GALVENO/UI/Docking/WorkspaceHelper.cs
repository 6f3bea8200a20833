/*
 * Extension methods that read saved panel state from a Workspace; a panel's key is its view type's
 * text followed directly by its id's text, with no separator.
 */
using IxneDor.Business.Storage;
using GALVENO.UI.Interfaces;

namespace GALVENO.UI.Docking
{
    public static class WorkspaceHelper
    {
        public static object GetState(this Workspace workspace, PanelInfo info)
        {
            return workspace.GetState(ToKey(info.ViewType, info.PanelId));
        }

        public static object[] FindByType(this Workspace workspace, object type)
        {
            return workspace.GetStatesByKey(type.ToString());
        }

        private static string ToKey(object type, object id)
        {
            return $"{type}{id}";
        }
    }
}
