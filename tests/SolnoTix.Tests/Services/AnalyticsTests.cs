/*
 * Starts a local HTTP listener as the collector and sends event hits to it from a new application
 * domain. That domain's config file sets, or leaves out, the collector address under the request's
 * URL setting key. Inputs and results cross the domain boundary as domain data: client id, action
 * and label go in, and the ASCII answer and the error's exception type name come out. Each test
 * then compares the collector's recorded form bodies with the expected parameter strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using GALVENO.Services.Logging;
using GoogleAnalytics.Services.Enums;
using GoogleAnalytics.Services.Parameters;
using GoogleAnalytics.Services.Requests;
using SolnoTix.Services.DataObjects;
using Xunit;

namespace SolnoTix.Tests.Services
{
    /// <summary>
    /// 007's analytics hits: the form body an event request posts to the configured collector, and the
    /// hits it drops.
    /// </summary>
    public class AnalyticsTests
    {
        /// <summary>
        /// Protocol version, tracking id and client id are the common parameters; category, action
        /// and label are set on the event.
        /// </summary>
        private static EventRequest Request(string clientId, string action, string label)
        {
            var common = new Parameter[] { new ProtocolVersion("1"), new TrackingId("UA-1-1"), new ClientId(clientId) };
            return new EventRequest(new NullLogger(), common) { Category = EventCategories.UserAction, Action = action, Label = label };
        }

        /// <summary>
        /// The values are read as soon as Execute returns, so this only returns what the callbacks
        /// had set by then.
        /// </summary>
        private static byte[] Send(EventRequest request, out ErrorDTO error)
        {
            byte[] result = null;
            ErrorDTO failure = null;
            request.OnResult = r => result = r;
            request.OnError = e => failure = e;
            request.Execute(null);
            error = failure;
            return result;
        }

        [Fact]
        public void EventHitPostsItsParametersAsAFormToTheConfiguredCollector()
        {
            using (var collector = new Collector())
            {
                var (answer, error) = collector.Send("42", "Login", "MainMenu");

                Assert.Null(error);
                Assert.Equal("ok", answer);
                // The body holds the common parameters first, then ea, ec and el, with t=event
                // last.
                Assert.Equal(new[] { "v=1&tid=UA-1-1&cid=42&ea=Login&ec=UserAction&el=MainMenu&t=event" }, collector.Bodies());
            }
        }

        [Fact]
        public void IncompleteOrUnaddressedHitsAreNotPosted()
        {
            using (var collector = new Collector())
            {
                // No label: the field is left out.
                collector.Send("42", "Logout", null);
                // A required field (client id) empty: dropped with an empty answer.
                Assert.Equal((string.Empty, (string)null), collector.Send(string.Empty, "Login", null));
                // No action: the request fails.
                Assert.Equal(((string)null, nameof(ArgumentException)), collector.Send("42", string.Empty, null));
                // Without a configured collector nothing is sent.
                Assert.Equal((string.Empty, (string)null), collector.Send("42", "Login", null, configured: false));

                // Of the four sends, only the first reaches the collector, and its body has no el
                // because its label was null.
                Assert.Equal(new[] { "v=1&tid=UA-1-1&cid=42&ea=Logout&ec=UserAction&t=event" }, collector.Bodies());
            }
        }

        /// <summary>
        /// Sends the hit the domain's data describe; runs in a domain whose config file gives the address.
        /// </summary>
        private static void SendInDomain()
        {
            var domain = AppDomain.CurrentDomain;
            // DoCallBack's delegate takes no arguments, so the inputs are read from the domain's
            // data.
            var answer = Send(Request((string)domain.GetData("cid"), (string)domain.GetData("action"), (string)domain.GetData("label")), out var error);
            // The results go back as a string and a type name rather than as objects; null means
            // no answer or no error.
            domain.SetData("answer", answer == null ? null : Encoding.ASCII.GetString(answer));
            domain.SetData("error", error?.Exception.GetType().Name);
        }

        /// <summary>
        /// A collector on 127.0.0.1 that answers "ok" and keeps the bodies it got. Hits are sent from
        /// an application domain whose settings give the collector's address.
        /// </summary>
        private sealed class Collector : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            private readonly List<string> _bodies = new List<string>();
            private readonly Task _serving;
            private readonly string _url;

            public Collector()
            {
                // Port 0 lets the system choose a free loopback port, which is read and released
                // so the HttpListener can bind it.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                var port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();

                var url = "http://" + IPAddress.Loopback + ":" + port + "/collect/";
                this._listener.Prefixes.Add(url);
                this._listener.Start();
                this._url = url;
                // Requests are served on a pool thread so they can be answered while the test
                // thread waits inside Send.
                this._serving = Task.Run(() => this.Serve());
            }

            public string[] Bodies()
            {
                // Locked because Serve adds to the list from its own thread.
                lock (this._bodies)
                {
                    return this._bodies.ToArray();
                }
            }

            public (string Answer, string Error) Send(string clientId, string action, string label, bool configured = true)
            {
                // Each send gets its own temporary config file, which the new domain reads as its
                // configuration.
                var config = Path.GetTempFileName();
                // With configured false the appSettings section is empty, so the request finds no
                // collector address.
                var setting = configured ? "<add key=\"" + GoogleAnalyticsRequestBase.UrlSettingKey + "\" value=\"" + this._url + "\" />" : string.Empty;
                File.WriteAllText(config, "<?xml version=\"1.0\"?><configuration><appSettings>" + setting + "</appSettings></configuration>");
                // The config file can only be given when a domain is created, so every send needs
                // a fresh domain.
                var domain = AppDomain.CreateDomain(
                    "analytics", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
                try
                {
                    domain.SetData("cid", clientId);
                    domain.SetData("action", action);
                    domain.SetData("label", label);
                    // Runs SendInDomain inside the new domain and returns after it finishes, so
                    // its results are ready to read.
                    domain.DoCallBack(SendInDomain);
                    return ((string)domain.GetData("answer"), (string)domain.GetData("error"));
                }
                finally
                {
                    // Not unloaded: unloading a domain that used the network crashes Mono.
                    File.Delete(config);
                }
            }

            public void Dispose()
            {
                // Closing the listener makes the pending GetContext in Serve throw, which ends the
                // serving loop.
                this._listener.Close();
            }

            /// <summary>
            /// Handles one request at a time: reads the whole body into the list, then answers "ok"
            /// and closes the response.
            /// </summary>
            private void Serve()
            {
                // Exceptions are swallowed only once the listener has stopped listening; any other
                // exception ends the serving task.
                try
                {
                    while (true)
                    {
                        // Blocks until the next request arrives.
                        var context = this._listener.GetContext();
                        using (var reader = new StreamReader(context.Request.InputStream))
                        {
                            lock (this._bodies)
                            {
                                this._bodies.Add(reader.ReadToEnd());
                            }
                        }

                        var ok = Encoding.ASCII.GetBytes("ok");
                        context.Response.OutputStream.Write(ok, 0, ok.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception) when (!this._listener.IsListening)
                {
                }
            }
        }
    }
}
