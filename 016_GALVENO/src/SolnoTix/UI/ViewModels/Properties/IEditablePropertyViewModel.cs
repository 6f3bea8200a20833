/*
 * Property editor exposing edit and restore-defaults commands, and a RestoreDefault method
 * returning bool.
 */
#region using

using GALVENO.UI.Interfaces;

#endregion

namespace SolnoTix.UI.ViewModels.Properties
{
    public interface IEditablePropertyViewModel
    {
        IDelegateCommand EditCommand { get; }
        IDelegateCommand RestoreDefaultsCommand { get; }
        bool RestoreDefault();
    }
}
