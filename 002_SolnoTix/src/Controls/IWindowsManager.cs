/*
 * Lists the WindowBase windows, the models of a requested reference type as an array, and the
 * opened window views.
 */
using System.Collections.Generic;
using GALVENO.UI.Interfaces;
using Telerik.Windows.Controls;

namespace SolnoTix.Controls
{
    public interface IWindowsManager
    {
        IList<WindowBase> GetWindows();
        T[] GetModels<T>() where T : class;
        IEnumerable<IWindowView> GetOpenedViews();
    }
}
