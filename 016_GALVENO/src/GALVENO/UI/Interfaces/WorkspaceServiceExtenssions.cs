/*
 * Reports whether the current workspace name is Basic_Layout, ignoring case, so "basic_layout"
 * also matches.
 */
namespace GALVENO.UI.Interfaces
{
    using System;

    public static class WorkspaceServiceExtenssions
    {
        public static bool IsBasicLayout(this IWorkspaceService service)
        {
            return string.Equals(service.CurrentWorkspaceName, "Basic_Layout", StringComparison.OrdinalIgnoreCase);
        }
    }
}
