/*
 * Runs a SimpleDownloadFileTask through a TaskQueue and a TasksProcessor against an HttpListener
 * that this class hosts on a free loopback port. The listener serves a short body for
 * /installer.exe and a 500 for any other path. Each test's download lands under a fresh temporary
 * folder, which Dispose deletes along with the listener. Download enqueues one task at normal
 * priority, waits up to 20 seconds for OnResult or OnError, and then stops the processor.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Queues;
using SolnoTix.Services.Queues.Requests;
using SolnoTix.Services.Tasks;
using Xunit;

namespace SolnoTix.Tests.Services
{
    /// <summary>
    /// A download queued on the task queue, as the version check queues the new installer, is run
    /// by the tasks processor against an HTTP host on 127.0.0.1 that the test runs.
    /// </summary>
    public sealed class TaskQueueTests : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _prefix;
        /// <summary>
        /// A new GUID per instance gives each test its own folder, since xUnit creates a class
        /// instance for every test.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "svc-tests-" + Guid.NewGuid().ToString("N"));

        public TaskQueueTests()
        {
            // Port 0 lets the OS pick a free port, which is released again for HttpListener to
            // bind.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            _prefix = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(_prefix);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Answers /installer.exe with its bytes and anything else with a server error.
        /// </summary>
        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    // GetContext throws once Dispose closes the listener, and returning here ends
                    // the thread.
                    return;
                }

                // Only this exact path succeeds; AbsolutePath leaves out any query string.
                var ok = context.Request.Url.AbsolutePath == "/installer.exe";
                var body = Encoding.ASCII.GetBytes(ok ? "MZ-installer" : "failure");
                context.Response.StatusCode = ok ? 200 : 500;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private (string Result, ErrorDTO Error) Download(string path)
        {
            var queue = new TaskQueue();
            var logger = new RequestProcessorLogger();
            var processor = new TasksProcessor(queue, logger, null);
            string result = null;
            ErrorDTO error = null;
            var done = new ManualResetEventSlim();
            var task = new SimpleDownloadFileTask(logger)
            {
                Url = _prefix + path,
                Destination = Path.Combine(_folder, "update", "installer.exe"),
                OnResult = r => { result = r; done.Set(); },
                OnError = e => { error = e; done.Set(); }
            };

            processor.Start();
            try
            {
                queue.Enqueue(task, RequestPriority.Normal);
                // Unlike the lookups, a timeout fails the test here, because every download must
                // end in exactly one callback.
                Assert.True(done.Wait(TimeSpan.FromSeconds(20)), "the queued download did not finish");
            }
            finally
            {
                processor.Stop();
            }

            return (result, error);
        }

        [Fact]
        public void QueuedDownloadSavesTheFileAndReportsItsPath()
        {
            var (result, error) = Download("installer.exe");

            Assert.Null(error);
            Assert.Equal(Path.Combine(_folder, "update", "installer.exe"), result);
            // The result is the destination path, and the file holds exactly the bytes that were
            // served.
            Assert.Equal("MZ-installer", File.ReadAllText(result));
        }

        [Fact]
        public void ServerErrorReachesOnErrorWithTheHttpStatus()
        {
            var (result, error) = Download("missing.exe");

            Assert.Null(result);
            // The exception's Response is the 500 reply, cast to HttpWebResponse to read its
            // status.
            var web = Assert.IsType<WebException>(error.Exception);
            Assert.Equal(HttpStatusCode.InternalServerError, ((HttpWebResponse)web.Response).StatusCode);
        }

        public void Dispose()
        {
            // Closing the listener ends Serve. The folder is deleted recursively, and only if a
            // download created it.
            _listener.Close();
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }
    }
}
