/*
 * Exposes the system workspace descriptions, built once in the constructor from the
 * SystemWorkspaces resource class and its resource manager.
 */
using GALVENO.Services.Branding;

namespace SolnoTix.TerminalModule.Services
{
    public class ResourceProvider : IResourceProvider
    {
        public SystemWorkspacesInfo SystemWorkspaces { get; }

        public ResourceProvider()
        {
            SystemWorkspaces = new SystemWorkspacesInfo(SolnoTix.Services.SystemWorkspaces.ResourceManager, typeof(SolnoTix.Services.SystemWorkspaces));
        }
    }
}
