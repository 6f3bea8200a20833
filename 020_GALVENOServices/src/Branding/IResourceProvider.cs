/*
 * Exposes the resource manager and resource names for system workspaces.
 */
namespace GALVENO.Services.Branding
{
    public interface IResourceProvider
    {
        SystemWorkspacesInfo SystemWorkspaces { get; }
    }
}
