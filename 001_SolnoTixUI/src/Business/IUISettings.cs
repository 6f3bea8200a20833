/*
 * Change-notifying, dirty-tracked UI settings holding a virtualization flag.
 */
using IxneDor;
using System.ComponentModel;

namespace SolnoTix.UI.Business
{
    public interface IUISettings : INotifyPropertyChanged, IDirtyTracker
    {
        bool VirtualizationEnabled { get; set; }
    }
}
