using System.Windows;
using SolnoTix.Controls;
using SolnoTix.TerminalModule.ViewModels.Dialogs;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Window to change the user's password. The view model is its data context.
    /// </summary>
    public partial class ChangePasswordView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangePasswordView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public ChangePasswordView(object model)
            : base(model)
        {
            InitializeComponent();
        }

        private void PasswordBox_OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            // A PasswordBox can't bind its password, so the boxes are handed to the model, whose
            // validation and submit read them.
            var model = DataContext as ChangePasswordViewModel;
            if (model != null)
            {
                model.OldPassword = OldPasswordBox.Password;
                model.NewPassword = NewPasswordBox.Password;
                model.ConfirmNewPassword = ConfirmNewPasswordBox.Password;
            }
        }
    }
}
