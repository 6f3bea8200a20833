using System.Windows;
using System.Windows.Interop;
using GALVENO.UI.Extensions;

namespace GALVENO.UI.Core
{
    /// <summary>
    /// A monitor as WPF sees it: bounds in device-independent units.
    /// </summary>
    public class WpfScreen
    {
        private readonly System.Windows.Forms.Screen _screen;

        private WpfScreen(System.Windows.Forms.Screen screen)
        {
            _screen = screen;
        }

        /// <summary>
        /// The monitor that holds the largest part of the window.
        /// </summary>
        public static WpfScreen GetScreenFrom(Window window)
        {
            return new WpfScreen(System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(window).Handle));
        }

        /// <summary>
        /// The monitor's area without task bar and docked bars, in WPF units.
        /// </summary>
        public Rect WorkingArea
        {
            get { return _screen.WorkingArea.Scale(1 / Screen.ScaleX, 1 / Screen.ScaleY); }
        }
    }
}
