/*
 * Common shape of a market list view model: its rows and whether the news column is visible, with
 * property change notifications.
 */
using System.Collections.Generic;
using System.ComponentModel;
using GALVENO.UI.Interfaces;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Markets
{
    public interface IInstrumentListViewModelBase : IViewModelBase, INotifyPropertyChanged
    {
        bool IsNewsColumnVisible { get; }
        IEnumerable<IInstrumentDataRow> Items { get; } 
    }
}
