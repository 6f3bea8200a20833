/*
 * Plain data for a window's position, size and WindowState.
 */
using System.Windows;

namespace GALVENO.UI.Workspaces
{
    public class WindowLayoutState
    {
        public double Top { get; set; }
        public double Left { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public WindowState State { get; set; }
    }
}
