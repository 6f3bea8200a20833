/*
 * Empty ISystemWorkspacesStorage: it reports no workspace names and returns an empty string for
 * any requested name.
 */
using GALVENO.UI.Interfaces;

namespace GALVENO.UI.Workspaces
{
    public class NullSystemWorkspacesStorage : ISystemWorkspacesStorage
    {
        public string[] Names
        {
            get { return new string[0]; }
        }

        public string GetWorkspaceText(string name)
        {
            return string.Empty;
        }
    }
}
