using System.Windows;
using GALVENO.UI.Core;
using SolnoTix.Controls.Helpers;

namespace GALVENO.UI.Views
{
    public partial class SplashWindow
    {
        public SplashWindow()
        {
            InitializeComponent();
            // versionLabel exists only after InitializeComponent; its text and colour come from
            // the running CiApplication.
            versionLabel.Text = CiApplication.CiCurrent.FullVersionText;
            versionLabel.Foreground = CiApplication.CiCurrent.VersionLabelColor.ToBrush();
        }
    }
}
