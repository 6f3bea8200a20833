/*
 * Derives the system workspace names from the public properties of the SystemWorkspaces resource
 * class and returns each workspace's text from its resource manager. The Default workspace is
 * swapped for a separate resource when the active account is a trading advisor.
 */
using System.Linq;
using IxneDor.Monads;
using GALVENO.UI.Interfaces;
using SolnoTix.BrandingResources.Workspaces;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects.Responses;

namespace SolnoTix.TerminalModule.Business.Workspaces
{    
    public class SystemWorkspacesStorage : ISystemWorkspacesStorage
    {
        private readonly ISessionManager _sessionManager;        
        
        public SystemWorkspacesStorage(ISessionManager sessionManager)
        {
            _sessionManager = sessionManager;            
            var fields = typeof (SystemWorkspaces).GetProperties();
            // Culture and ResourceManager are the resource class's own infrastructure properties,
            // not workspaces, so they are left out.
            Names = fields.Select(e => e.Name).Except(new[] { "Culture", "ResourceManager" }).ToArray();
        }

        /// <summary>
        /// Return system workspace text by name.
        /// </summary>
        public string GetWorkspaceText(string name)
        {
            if (name == "Default")
            {
                // Without an active account this compares default(ClientType), so only a present
                // advisor account switches Default.
                if (_sessionManager.ActiveClientAccount.Return(e => e.ClientType, default(ClientType)) == ClientType.TradingAdvisor)
                    return Resources.TradingAdvisor;
            }

            return SystemWorkspaces.ResourceManager.GetString(name);
        }

        /// <summary>
        /// All application system workspaces.
        /// </summary>
        public string[] Names { get; private set; }
    }
}
