using IxneDor.Business.Storage;
using GALVENO.UI.Interfaces;

namespace SolnoTix.UI.Business.WorkSpace
{
    /// <summary>
    /// Workspace helper class
    /// </summary>
    public static class WorkspaceHelper
    {
        /// <summary>
        /// Gets the state.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        /// <param name="info">The info.</param>
        /// <returns></returns>
        public static object GetState(this IxneDor.Business.Storage.Workspace workspace, PanelInfo info)
        {
            return workspace.GetState(ToKey(info.ViewType, info.PanelId));
        }

        /// <summary>
        /// Finds the states by type.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static object[] FindByType(this IxneDor.Business.Storage.Workspace workspace, object type)
        {
            // Matches by the type's text alone, with no panel id.
            return workspace.GetStatesByKey(type.ToString());
        }

        /// <summary>
        /// Converts to key.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        private static string ToKey(object type, object id)
        {
            // Type and id are joined with no separator, so type "A1" with id "2" and type "A" with
            // id "12" give the same key "A12".
            return string.Format("{0}{1}", type, id);
        }
    }
}
