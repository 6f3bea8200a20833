/*
 * Result of a log-off confirmation: skip the logout, review, or log out.
 */
namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    public enum ConfirmLogOffResult
    {
        SkipLogout,
        Review,
        Logout
    }
}
