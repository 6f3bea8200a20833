using SolnoTix.Controls;

namespace SolnoTix.UI.Views.Dialogs
{
    /// <summary>
    /// Login window. The view model is its data context.
    /// </summary>
    public class LoginView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LoginView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public LoginView(object model)
            : base(model)
        {
        }
    }
}
