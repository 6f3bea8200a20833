/*
 * Workspace entry holding a name and a settable flag marking it as system-provided.
 */
namespace SolnoTix.UI.Business.WorkSpace
{
    public class WorkspaceInfo : WorkspaceInfoBase
    {
        public WorkspaceInfo(string name, bool isSystem)
            : base(name)
        {
            IsSystem = isSystem;
        }

        public bool IsSystem { get; set; }
    }
}
