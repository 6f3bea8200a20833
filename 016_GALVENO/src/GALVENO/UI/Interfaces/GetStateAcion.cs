/*
 * Why view model state is being collected: a workspace save or a window close.
 */
namespace GALVENO.UI.Interfaces
{
    public enum GetStateAcion
    {
        SaveWorkspace,
        CloseWindow
    }
}
