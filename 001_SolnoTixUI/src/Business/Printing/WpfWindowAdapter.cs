/*
 * Exposes the handle of the WPF application's main window as a WinForms IWin32Window, so WinForms
 * dialogs can take that window as their owner.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace SolnoTix.UI.Business.Printing
{
    internal class WpfWindowAdapter : System.Windows.Forms.IWin32Window
    {
        private readonly WindowInteropHelper _helper;

        public IntPtr Handle
        {
            get
            {
                return _helper.Handle;
            }
        }

        public WpfWindowAdapter()
        {
            if (Application.Current != null)
            {
                _helper = new WindowInteropHelper(Application.Current.MainWindow);
            }
        }
    }
}
