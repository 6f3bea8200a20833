/*
 * Copies a window's position, size and WindowState to and from a WindowLayoutState, so a layout
 * can be saved and later restored.
 */
using System.Windows;
using GALVENO.UI.Workspaces;

namespace SolnoTix.UI.Helpers
{
    public static class WindowHelper
    {
        public static void ApplyWindowState(this Window window, WindowLayoutState state)
        {
            window.Top = state.Top;
            window.Left = state.Left;
            window.Width = state.Width;
            window.Height = state.Height;
            // State is set after the bounds, so maximizing or minimizing is applied on top of the
            // restored position and size.
            window.WindowState = state.State;
        }

        public static WindowLayoutState GetWindowState(this Window window)
        {
            return new WindowLayoutState
            {
                Top = window.Top,
                Left = window.Left,
                Width = window.Width,
                Height = window.Height,
                State = window.WindowState
            };
        }
    }
}
