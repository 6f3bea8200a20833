/*
 * A WPF command that is also Prism IActiveAware and can raise CanExecuteChanged on demand.
 */
#region using

using System.Windows.Input;
using Microsoft.Practices.Prism;

#endregion

namespace GALVENO.UI.Interfaces
{
    public interface ICommandEx : ICommand, IActiveAware
    {
        void RaiseCanExecuteChanged();
    }
}
