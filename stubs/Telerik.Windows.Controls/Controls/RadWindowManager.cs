// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the window manager.
namespace Telerik.Windows.Controls
{
    using System.Collections.Generic;

    /// <summary>
    /// Keeps the open windows.
    /// </summary>
    public class RadWindowManager
    {
        private readonly List<WindowBase> windows = new List<WindowBase>();

        /// <summary>
        /// The manager of the application's windows.
        /// </summary>
        public static RadWindowManager Current { get; } = new RadWindowManager();

        /// <summary>
        /// The open windows.
        /// </summary>
        public IList<WindowBase> GetWindows() => this.windows.ToArray();

        internal void Add(WindowBase window) => this.windows.Add(window);

        internal void Remove(WindowBase window) => this.windows.Remove(window);
    }
}
