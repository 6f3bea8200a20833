/*
 * Dialog view model whose result is the data series the user selected.
 */
using System.ComponentModel;
using GALVENO.UI.Interfaces;
using CydaFen.DeveloperModule.Business.QuoteStorage;

namespace CydaFen.DeveloperModule.ViewModels
{
    public interface ISelectDataSeriesViewModel : IDialogViewModel, IViewModelBase, INotifyPropertyChanged
    {
        DataSeries SelectedSeries { get; }
    }
}
