/*
 * Opens a splash window showing the given version in the given label color on Show, and on Close
 * shuts it and drops the reference.
 */
using System;
using System.Windows;
using System.Windows.Media;
using GALVENO.UI.Views;

namespace SolnoTix.Controls
{
    public class Splasher
    {
        private Window _splashWindow;
        private readonly Version _version;
        private readonly Color _versionLabelColor;

        public Splasher(Version version, Color versionLabelColor)
        {
            _version = version;
            _versionLabelColor = versionLabelColor;
        }

        public void Show()
        {
            _splashWindow = new SplashWindow(_version, _versionLabelColor);
            _splashWindow.Show();
        }

        public void Close()
        {
            // Close before any Show, or a second Close, does nothing.
            if (_splashWindow == null) return;

            _splashWindow.Close();
            // Clearing the field makes a repeated Close a no-op.
            _splashWindow = null;
        }
    }
}
