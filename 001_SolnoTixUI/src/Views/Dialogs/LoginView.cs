using System.Windows;
using SolnoTix.Controls;
using SolnoTix.UI.ViewModels.Dialogs;

namespace SolnoTix.UI.Views.Dialogs
{
    /// <summary>
    /// Login window. The view model is its data context.
    /// </summary>
    public partial class LoginView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LoginView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public LoginView(object model)
            : base(model)
        {
            InitializeComponent();
        }

        private void PasswordBox_OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            // A PasswordBox can't bind its password, so each change is handed to the model, whose
            // validation and login flow read it.
            var model = DataContext as LoginViewModel;
            if (model != null)
                model.Password = PasswordBox.Password;
        }
    }
}
