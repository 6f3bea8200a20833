/*
 * A workspace entry built from a name alone, passed to WorkspaceInfoBase.
 */
namespace SolnoTix.UI.Business.WorkSpace
{
    public class SystemWorkspace : WorkspaceInfoBase
    {
        public SystemWorkspace(string name): base(name)
        {
        }

    }
}
