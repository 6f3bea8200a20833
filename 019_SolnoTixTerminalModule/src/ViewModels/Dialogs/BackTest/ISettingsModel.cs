/*
 * Back-test settings model with property change and data error support that raises Calculated with
 * a BackTestResultEventArgs.
 */
using System;
using System.ComponentModel;
using GALVENO.UI.Interfaces;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
    public interface ISettingsModel : IViewModelBase, INotifyPropertyChanged, IDataErrorInfo
    {
        event EventHandler<BackTestResultEventArgs> Calculated;
    }
}
