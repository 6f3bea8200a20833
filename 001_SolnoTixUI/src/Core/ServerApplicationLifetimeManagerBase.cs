using System;
using System.Collections.Generic;
using IxneDor.Interfaces;
using IxneDor.Logging;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.SessionManagement;
using SolnoTix.UI.Core;
using GALVENO.Services;
using Prism.Events;
using GALVENO.UI.Interfaces;
using GALVENO.UI.Core;

namespace SolnoTix.UI.Core
{
    /// <summary>
    /// Application host for the trader process
    /// </summary>
    /// <seealso cref="CI.UI.Core.ApplicationLifetimeManagerBase" />
    public class ServerApplicationLifetimeManagerBase : ApplicationLifetimeManagerBase
    {
        private readonly ILoginFlowManager _loginFlowManager;

        protected IEventAggregator EventAggregator { get; }
        protected ISession Session { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerApplicationLifetimeManagerBase"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="loginFlowManager"></param>
        /// <param name="eventAggregator"></param>
        /// <param name="behaviorsFactory">The behaviors factory.</param>
        /// <param name="runnable">The runnable.</param>
        /// <param name="application"></param>
        /// <param name="threadPool"></param>
        /// <param name="session"></param>
        public ServerApplicationLifetimeManagerBase(
            ILogger logger,
            ILoginFlowManager loginFlowManager,
            IEventAggregator eventAggregator,
            Func<IEnumerable<IBehavior>> behaviorsFactory,
            Func<IEnumerable<IRunnable>> runnable,
            IApplication application,
            IThreadPool threadPool, 
            ISession session) 
            : base(logger, runnable, behaviorsFactory, application, threadPool)
        {
            EventAggregator = eventAggregator;
            Session = session;
            _loginFlowManager = loginFlowManager;
        }

        /// <summary>
        /// Called when shutdown.
        /// </summary>
        /// <returns></returns>
        protected override bool OnShutdown()
        {
            // A logged-in session is logged out before the base shutdown runs. If Logout returns
            // false, shutdown stops here and the base shutdown is not called.
            if (Session.Status == SessionStatus.LoggedIn 
                && !_loginFlowManager.Logout(false))
            {
                // Returning false tells the base lifetime manager that shutdown did not happen, so
                // the application keeps running.
                return false;
            }

            // Reached when no session is logged in or logout succeeded. The base class then does
            // its own shutdown.
            return base.OnShutdown();
        }
    }
}
