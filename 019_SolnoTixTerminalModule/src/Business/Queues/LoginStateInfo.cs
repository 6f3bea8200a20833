namespace SolnoTix.TerminalModule.Business.Queues
{
    using SolnoTix.Services.SessionManagement;

    /// <summary>
    /// Provides login state info.
    /// </summary>
    public class LoginStateInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LoginStateInfo"/> class.
        /// </summary>
        /// <param name="percentCompleted">The percent completed.</param>
        /// <param name="state">The state.</param>
        public LoginStateInfo(int percentCompleted, LoginState state)
        {
            PercentCompleted = percentCompleted;
            State = state;
        }

        /// <summary>
        /// Gets the state.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        public LoginState State { get; private set; }

        /// <summary>
        /// Gets the percent completed.
        /// </summary>
        /// <value>
        /// The percent completed.
        /// </value>
        public int PercentCompleted { get; private set; }
    }
}
