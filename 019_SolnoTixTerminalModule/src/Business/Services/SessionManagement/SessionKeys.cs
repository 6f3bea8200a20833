/*
 * Holds the session-state key that Logout writes and OnLoginResult reads for the workspace.
 */
using IxneDor.Logging;
using IxneDor.Interfaces;
using GALVENO.UI.Business;

namespace SolnoTix.TerminalModule.Business.Services.SessionManagement
{
    internal class SessionKeys
    {
        public static string ActiveWorkspace = "ActiveWorspace";
    }
}
