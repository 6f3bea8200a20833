/*
 * Editor view model that tracks dirty state and exposes a save command.
 */
using System.ComponentModel;
using IxneDor;
using GALVENO.UI.Interfaces;

namespace CydaFen.DeveloperModule.ViewModels
{
    public interface IAlgoEditorViewModel : IViewModelBase, INotifyPropertyChanged, IDirtyTracker
    {
        IDelegateCommand SaveCommand { get; }
    }
}
