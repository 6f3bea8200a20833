namespace GALVENO.Services.SystemEnvironment
{
    using System;
    using System.Net;

    using IxneDor.SystemEnvironment;

    /// <summary>
    /// The process's own environment: the system description, WebRequest's proxies and the GC.
    /// </summary>
    public class EnvironmentService : IEnvironmentService
    {
        /// <inheritdoc/>
        public EnvironmentInfo Environment => EnvironmentInfo.GetCurrent();

        /// <inheritdoc/>
        public IWebProxy SystemWebProxy => WebRequest.GetSystemWebProxy();

        /// <inheritdoc/>
        public IWebProxy DefaultProxy
        {
            get { return WebRequest.DefaultWebProxy; }
            set { WebRequest.DefaultWebProxy = value; }
        }

        /// <summary>
        /// Collects, runs the finalizers, and collects what they released.
        /// </summary>
        public void GarbageCollect()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
    }
}
