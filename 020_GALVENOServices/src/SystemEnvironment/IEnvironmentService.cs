namespace GALVENO.Services.SystemEnvironment
{
    using System.Net;

    using IxneDor.SystemEnvironment;

    /// <summary>
    /// The machine the application runs on: its description, the web proxy and the memory.
    /// </summary>
    public interface IEnvironmentService
    {
        /// <summary>
        /// Operating system, frameworks and paths of this machine.
        /// </summary>
        EnvironmentInfo Environment { get; }

        /// <summary>
        /// The proxy configured in the system settings.
        /// </summary>
        IWebProxy SystemWebProxy { get; }

        /// <summary>
        /// The proxy that web requests of this process use.
        /// </summary>
        IWebProxy DefaultProxy { get; set; }

        /// <summary>
        /// Frees the memory of unreachable objects now.
        /// </summary>
        void GarbageCollect();
    }
}
