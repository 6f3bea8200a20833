/*
 * Code-behind for a XAML resource dictionary, handling menu clicks through a UI helper.
 */
using System.Windows;
using GALVENO.UI.Helpers;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace SolnoTix.UI.Themes
{
    public partial class Generic : ResourceDictionary
    {
        public Generic()
        {
            // Loads the XAML, creating its resources and attaching handlers such as OnMenuClick.
            InitializeComponent();
        }

        #region Events

        private void OnMenuClick(object sender, RadRoutedEventArgs e)
        {
            UiHelper.CloseParentDropDownButton(sender);
        }

        #endregion
    }
}
