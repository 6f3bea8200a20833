/*
 * Session login state with two in-progress transitions; the default is LoggedOut.
 */
namespace SolnoTix.TerminalModule.Business.Services.SessionManagement
{
	public enum SessionStatus
	{
		LoggedOut,
		LoggedIn,
		LoginInProgress,
		LogoutInProgress
	}
}
