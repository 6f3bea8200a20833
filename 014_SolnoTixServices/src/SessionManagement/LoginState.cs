/*
 * Login stages in declaration order, with implicit zero-based values.
 */
namespace SolnoTix.Services.SessionManagement
{
    public enum LoginState
    {
        LoginInProcess,
        LoginCompleted,
        LoadingClientMessages
    }
}
