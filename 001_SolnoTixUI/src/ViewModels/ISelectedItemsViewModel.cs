/*
 * Exposes two commands that move the selected items right or left.
 */
using GALVENO.UI.Interfaces;

namespace SolnoTix.UI.ViewModels
{
    public interface ISelectedItemsViewModel
    {
        IDelegateCommand MoveRightSelectedCommand { get; }
        IDelegateCommand MoveLeftSelectedCommand { get; }
    }
}
