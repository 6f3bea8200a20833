/*
 * Dialog window that passes its view model to the CiWindow base. Clicking the submit button moves
 * keyboard focus back to CodeBox.
 */
using GALVENO.UI.Interfaces;
using SolnoTix.Controls;
using System.Windows;

namespace SolnoTix.UI.Views.Dialogs
{
    public partial class TwoFactorAuthenticationView : CiWindow
    {
        public TwoFactorAuthenticationView(IDialogViewModel model)
            : base(model)
        {
            InitializeComponent();
        }

        private void SubmitButton_OnClick(object sender, RoutedEventArgs e)
        {
            CodeBox.Focus();
        }
    }
}
