/*
 * Reads the Telerik windows tracked by RadWindowManager and, from that list, picks out data
 * contexts of a given type or windows that implement IWindowView.
 */
using System.Collections.Generic;
using System.Linq;
using GALVENO.UI.Interfaces;
using Telerik.Windows.Controls;

namespace SolnoTix.Controls
{
    public class WindowsManager : IWindowsManager
    {
        public IList<WindowBase> GetWindows()
        {
            return RadWindowManager.Current.GetWindows();
        }

        public T[] GetModels<T>() where T : class
        {
            // Windows whose DataContext is not a T are skipped.
            return GetWindows().Select(e => e.DataContext as T).Where(e => e != null).ToArray();
        }

        public IEnumerable<IWindowView> GetOpenedViews()
        {
            return GetWindows().OfType<IWindowView>();
        }
    }
}
