/*
 * Reads workspace layout text from a ResourceManager by name. Names comes from the resource
 * provider, or from a subclass. The single-workspace variant always lists just "Default" and
 * returns the "DefaultWorkspace" resource whatever name it is asked for.
 */
namespace GALVENO.UI.Services
{
    using System.Resources;
    using GALVENO.UI.Interfaces;
    using GALVENO.Services.Branding;

    public class SystemWorkspacesStorage : ISystemWorkspacesStorage
    {
        private readonly ResourceManager _resourceManager;

        public string[] Names { get; protected set; }

        public SystemWorkspacesStorage(IResourceProvider provider)
        {
            // Both the names and the manager come from the same provider entry, so they stay
            // consistent.
            Names = provider.SystemWorkspaces.Names;
            _resourceManager = provider.SystemWorkspaces.Manager;
        }

        /// <summary>
        /// Leaves Names null; it is meant for subclasses that fill Names themselves.
        /// </summary>
        public SystemWorkspacesStorage(ResourceManager resourceManager)
        {
            _resourceManager = resourceManager;
        }

        public virtual string GetWorkspaceText(string name)
        {
            // ResourceManager returns null for a name it has no resource for.
            return _resourceManager.GetString(name);
        }
    }

    public class SingleSystemWorkspacesStorage : SystemWorkspacesStorage
    {
        public SingleSystemWorkspacesStorage(ResourceManager resourceManager)
            : base(resourceManager)
        {
            Names = new[] 
            {
                "Default"
            };
        }

        public override string GetWorkspaceText(string name)
        {
            // The name passed in is ignored, so every request returns the "DefaultWorkspace"
            // resource.
            return base.GetWorkspaceText("DefaultWorkspace");
        }
    }
}
