/*
 * Session lifecycle states with explicit numeric values from 0 to 3.
 */
namespace SolnoTix.Services.SessionManagement
{
    public enum SessionStatus
    {
        LoggedOut = 0,
        LoggedIn = 1,
        LoginInProgress = 2,
        LogoutInProgress = 3
    }
}
