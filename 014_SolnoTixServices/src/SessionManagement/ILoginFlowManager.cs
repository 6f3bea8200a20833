namespace SolnoTix.Services.SessionManagement
{
    /// <summary>
    /// Drives login and logout for one session at a time.
    /// </summary>
    public interface ILoginFlowManager
    {
        /// <summary>
        ///     Performs the login operations.
        /// </summary>
        void Login(ILoginModel model);

        /// <summary>
        /// Logouts this instance.
        /// </summary>
        /// <param name="isSilent">if set to true, logouts the user w/o UI in silent mode</param>
        /// <returns>Returns True if confirm is done.</returns>
        bool Logout(bool isSilent = false);

        /// <summary>
        /// Write-only, so the session token can be handed in from outside but never read back here.
        /// </summary>
        string Session { set; }

        /// <summary>
        /// Abandons a login that is still running.
        /// </summary>
        void Cancel();
    }
}
