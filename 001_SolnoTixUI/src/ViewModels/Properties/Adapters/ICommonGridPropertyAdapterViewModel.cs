/*
 * Dialog view model whose default grid settings can be read and replaced.
 */
using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;

namespace SolnoTix.UI.ViewModels.Properties.Adapters
{
    public interface ICommonGridPropertyAdapterViewModel : IDialogViewModel
    {
        IGridSetting DefaultSettings { get; set; }
    }
}
