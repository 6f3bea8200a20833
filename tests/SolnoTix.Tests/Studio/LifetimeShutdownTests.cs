using System.Threading;
using GALVENO.Services;
using GALVENO.Services.Logging;
using GALVENO.UI.Core;
using IxneDor.Interfaces;
using IxneDor.Logging;
using Xunit;

namespace SolnoTix.Tests.Studio
{
    /// <summary>
    /// The application lifetime manager base of the studio and the terminal: its runners start on
    /// a pool thread after Start, and Shutdown stops them.
    /// </summary>
    public class LifetimeShutdownTests
    {
        [Fact]
        public void ShutdownBeforeTheRunnersStartLeavesThemUnstarted()
        {
            WaitCallback startRunners = null;
            var pool = Stand<IThreadPool>.Make(call =>
            {
                startRunners = (WaitCallback)call.Args[0];
                return null;
            });
            var started = 0;
            var runner = Stand<IRunnable>.Make(call =>
            {
                if (call.MethodName == "Start") started++;
                return null;
            });
            // No application: IApplication names WPF types, which Mono does not load, so the last
            // step of Shutdown, the application's own Shutdown, meets null.
            var manager = new ApplicationLifetimeManagerBase(new NullLogger(), () => new[] { runner }, () => new IBehavior[0], null, pool);

            manager.Start();
            Record.Exception(() => manager.Shutdown());
            startRunners(null);

            Assert.Equal(0, started);
        }
    }
}
