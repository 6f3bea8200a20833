/*
 * Grid identity and state; WorkspaceService stores GridState under the key Grid plus GridId.
 */
#region using

using SolnoTix.Controls;

#endregion

namespace SolnoTix.UI.Business.WorkSpace
{
    public interface IGridAware
    {
        string GridId { get; }
        GridState GridState { get; set; }
    }
}
