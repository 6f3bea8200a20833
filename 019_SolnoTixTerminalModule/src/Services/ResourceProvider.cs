using GALVENO.Services.Branding;
using SolnoTix.BrandingResources.Workspaces;

namespace SolnoTix.TerminalModule.Services
{
    public class ResourceProvider : IResourceProvider
    {
        public SystemWorkspacesInfo SystemWorkspaces { get; }

        public ResourceProvider()
        {
            // Workspaces are read through the branding assembly's resource manager, with the
            // resource type passed alongside.
            SystemWorkspaces = new SystemWorkspacesInfo(SolnoTix.BrandingResources.Workspaces.SystemWorkspaces.ResourceManager, typeof(SolnoTix.BrandingResources.Workspaces.SystemWorkspaces));
        }
    }
}
