using System.Threading.Tasks;

namespace SolnoTix.Services.SessionManagement
{
    /// <summary>
    /// Runs the flow that switches the session to a different client account.
    /// </summary>
    public interface IChangeClientAccountFlowManager
    {
        /// <summary>
        ///     Starts the client account change
        /// </summary>
        Task Start();
    }
}
