/*
 * Runs a GetLookupsRequest end to end. The request is queued on a PellaLixRequestQueue, taken by a
 * RequestProcessor and sent through the ServerRegistry's current server to an HttpListener that
 * this class hosts on a free loopback port. The listener thread records each call's path, query
 * and UserName and Session headers, then answers with the status and body the test last set.
 * RunLookup builds a fresh registry, queue and processor for each lookup, waits for OnResult or
 * OnError and then stops the processor. The tests cover a good answer, a failing answer retried
 * until its attempts run out, and a request whose session changed before it ran.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using IxneDor.Core;
using Prism.Events;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Queues;
using SolnoTix.Services.Queues.Requests;
using SolnoTix.Services.Server;
using SolnoTix.Services.SessionManagement;
using SolnoTix.Services.Settings;
using SolnoTix.TerminalModule.Business.Services.DataObjects;
using Xunit;

namespace SolnoTix.Tests.Services
{
    /// <summary>
    /// A secured request (a lookup read) queued on the trading API queue is run by the request
    /// processor through FenvaRexServiceClient against the current server of the ServerRegistry,
    /// which is an HTTP host on 127.0.0.1 that the test runs.
    /// </summary>
    public sealed class SecuredRequestTests : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _prefix;
        /// <summary>
        /// Filled by the listener thread under a lock on the list itself.
        /// </summary>
        private readonly List<string> _seen = new List<string>();
        /// <summary>
        /// Both fields are volatile because the test thread sets them while the listener thread
        /// reads them on each request.
        /// </summary>
        private volatile int _status = 200;
        private volatile string _body = "{}";

        public SecuredRequestTests()
        {
            // Port 0 lets the OS pick a free port; the probe is stopped right away so HttpListener
            // can bind that same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            _prefix = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(_prefix);
            _listener.Start();
            // Runs as a background thread, so a GetContext call still blocked does not keep the
            // process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Records the path, query and session headers of each call and answers with the status
        /// and JSON body the test set.
        /// </summary>
        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // GetContext throws once Dispose stops and closes the listener, and returning
                    // here ends the thread.
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                lock (_seen)
                {
                    // For the first test this entry is the path and query, then trader, then s-1,
                    // separated by spaces.
                    _seen.Add(context.Request.Url.PathAndQuery + " " + context.Request.Headers["UserName"] + " " + context.Request.Headers["Session"]);
                }

                var body = Encoding.UTF8.GetBytes(_body);
                context.Response.StatusCode = _status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private (ApiLookupResponseDTO Result, ErrorDTO Error) RunLookup(FakeSessionManager session, bool changeSessionBeforeRun = false)
        {
            var registry = new ServerRegistry(new EventAggregator(), null);
            // Every address of the current server is the listener's prefix without its trailing
            // slash, so whichever one the request uses reaches the listener.
            registry.CurrentServer = new ServerInfo(ServerInfo.LiveAccountKey, _prefix.TrimEnd('/'), _prefix.TrimEnd('/'), _prefix.TrimEnd('/'));

            var logger = new RequestProcessorLogger();
            var queue = new PellaLixRequestQueue();
            var processor = new RequestProcessor(queue, logger, null);
            ApiLookupResponseDTO result = null;
            ErrorDTO error = null;
            var done = new ManualResetEventSlim();
            var request = new GetLookupsRequest(session, logger, registry)
            {
                Lookup = "OrderStatus",
                CultureId = 69,
                PerformanceService = new PerformanceService(new PerformanceCategoryFactory(() => new PerformanceStopwatch())),
                OnResult = r => { result = r; done.Set(); },
                OnError = e => { error = e; done.Set(); }
            };
            // The id changes after the request was built but before it runs, so it simulates a
            // session that changed in between.
            if (changeSessionBeforeRun)
            {
                session.SessionId = "other-session";
            }

            processor.Start();
            try
            {
                queue.Enqueue(request);
                // When the session has changed, neither callback is expected, so the wait is cut
                // to 3 seconds and a timeout is the normal outcome. Otherwise 60 seconds leaves
                // room for the retries. The wait's result is never checked; a timeout just leaves
                // both values null.
                done.Wait(TimeSpan.FromSeconds(changeSessionBeforeRun ? 3 : 60));
            }
            finally
            {
                // Runs even if Enqueue or the wait throws, so no processor outlives the test.
                processor.Stop();
            }

            return (result, error);
        }

        [Fact]
        public void Lookup_reaches_the_current_server_with_the_session_headers_and_returns_its_answer()
        {
            // The body repeats the culture and lookup name and carries empty lists, in the shape
            // the client reads into ApiLookupResponseDTO.
            _body = "{\"CultureId\":69,\"LookupEntityName\":\"OrderStatus\",\"ApiLookupDTOList\":[],\"ApiCultureLookupDTOList\":[]}";

            var (result, error) = RunLookup(new FakeSessionManager { UserName = "trader", SessionId = "s-1", Status = SessionStatus.LoggedIn });

            Assert.Null(error);
            Assert.NotNull(result);
            Assert.Equal(69, result.CultureId);
            Assert.Equal(SolnoTix.Services.Enums.SystemLookupType.OrderStatus, result.LookupType);
            // Exactly one call, with the lookup name and culture id in the query string and the
            // session's user name and id as headers.
            Assert.Equal(new[] { "/TradingApi/message/lookup?lookupEntityName=OrderStatus&cultureId=69 trader s-1" }, _seen);
        }

        /// <summary>
        /// Mono's web channel reads an HTTP 500 body as the reply instead of raising the protocol
        /// fault, so the error here is the unreadable body; the attempts and OnError are the same.
        /// </summary>
        [Fact]
        public void Failing_answer_is_retried_to_the_attempt_count_then_comes_to_OnError()
        {
            // An HTML body under status 500, so every attempt fails the same way.
            _status = 500;
            _body = "<html>Internal error</html>";

            var (result, error) = RunLookup(new FakeSessionManager { UserName = "trader", SessionId = "s-1", Status = SessionStatus.LoggedIn });

            Assert.Null(result);
            Assert.NotNull(error);
            Assert.NotNull(error.Exception);
            // GetLookupsRequest allows six attempts.
            Assert.Equal(6, _seen.Count);
        }

        [Fact]
        public void Request_of_a_session_that_has_changed_is_dropped_without_a_call_or_callback()
        {
            // Only the session id differs from the first test, so any missing call or callback
            // comes from the changed session.
            var (result, error) = RunLookup(new FakeSessionManager { UserName = "trader", SessionId = "s-1", Status = SessionStatus.LoggedIn }, changeSessionBeforeRun: true);

            // No result, no error and no recorded call: the request was neither sent nor reported.
            Assert.Null(result);
            Assert.Null(error);
            Assert.Empty(_seen);
        }

        public void Dispose()
        {
            // Stopping and closing frees the port and makes the blocked GetContext in Serve throw,
            // which ends that thread.
            _listener.Stop();
            _listener.Close();
        }

        /// <summary>
        /// The session a secured request reads: its user name, session id and status.
        /// </summary>
        private sealed class FakeSessionManager : ISessionManager
        {
            /// <summary>
            /// The tests set only UserName, SessionId and Status; the account and settings members
            /// below return null or false.
            /// </summary>
            public IDictionary State { get; } = new Hashtable();
            public string SessionId { get; set; }
            public string LogonUserName { get; set; }
            public string UserName { get; set; }
            public string Password { get; set; }
            public SessionStatus Status { get; set; }
            public int? TradingAccountId => null;
            public AccountInformationResponseDTO ActiveClientAccount => null;
            public AccountInformationResponseDTO LogonClientAccount { get; set; }
            public TradingAccountDTO ActiveTradingAccount => null;
            public IServerSettings ServerSettings => null;
            public INameValuePair<string>[] UserKvp { get; set; }
            public bool IsTradingAdvisorAccount => false;
            /// <summary>
            /// These methods throw NotSupportedException, so a request path that called any of them
            /// would fail the test.
            /// </summary>
            public void ApplyServerSettings(INameValuePair<string>[] pairs) => throw new NotSupportedException();
            public void Reset() => throw new NotSupportedException();
            public int GetAccountId(ApiMarketInformationDTO market) => throw new NotSupportedException();
            public void SetActiveTradingAccount(TradingAccountDTO account, bool onLogin) => throw new NotSupportedException();
            public void SetActiveClientAccount(TradingAccountDTO tradingAccount) => throw new NotSupportedException();
        }
    }
}
