using System.ComponentModel;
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
            var changePassword = model as ChangePasswordViewModel;
            if (changePassword != null)
            {
                changePassword.PropertyChanged += OnModelPropertyChanged;
            }
        }

        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Clear, and a change that succeeded, empty the model's three passwords; the boxes are
            // emptied with them.
            var model = (ChangePasswordViewModel)sender;
            if (model.OldPassword == null && model.NewPassword == null && model.ConfirmNewPassword == null)
            {
                OldPasswordBox.Clear();
                NewPasswordBox.Clear();
                ConfirmNewPasswordBox.Clear();
            }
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
