/*
 * Splash window that shows the application version in a given color. The parameterless constructor
 * takes both values from CiApplication.CiCurrent and chains to the other constructor.
 */
using System;
using System.Windows;
using System.Windows.Media;
using GALVENO.UI.Core;
using SolnoTix.Controls.Helpers;
using GALVENO.UI.Helpers;

namespace GALVENO.UI.Views
{
    public partial class SplashWindow
    {
        public SplashWindow()
            : this(CiApplication.CiCurrent.Version, CiApplication.CiCurrent.VersionLabelColor)
        {
        }

        /// <summary>
        /// Shows <paramref name="version"/> in <paramref name="versionLabelColor"/>.
        /// </summary>
        public SplashWindow(Version version, Color versionLabelColor)
        {
            InitializeComponent();
            // versionLabel exists only after InitializeComponent.
            versionLabel.Text = version.ToString();
            // Foreground expects a Brush, so the color is converted with ToBrush.
            versionLabel.Foreground = versionLabelColor.ToBrush();
        }
    }
}
