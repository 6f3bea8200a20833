/*
 * Collects network diagnostic reports into one Output list, one string per check, by calling the
 * static helpers in this namespace. Execute runs the whole sequence on one instance: IP config,
 * public IP, route table and TCP connections once each, then trace route, ping, DNS lookup and the
 * port-443 connection test for each entry of Domains. The per-check methods can also be called on
 * their own, as the diagnostic tasks do. Each method only appends to Output, so reusing an
 * instance accumulates reports.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;

namespace SolnoTix.Services.Diagnostics
{
    public class Tools
    {
        /// <summary>
        /// Until Execute assigns a token, this is the default token, which never reports
        /// cancellation.
        /// </summary>
        private CancellationToken _cancellationToken;
        /// <summary>
        /// Count of finished steps in the current Execute run; it is reset to 0 at the start and
        /// passed to ProgressCallback.
        /// </summary>
        private int _step;

        public List<string> Output { get; private set; }

        /// <summary>
        /// Fixed list of host names that the per-domain checks run against, in this order. Execute
        /// and ToolTask both iterate it, so its size sets how many per-domain steps there are.
        /// </summary>
        public static List<string> Domains { get; private set; } = new List<string>
        {
            "mt4live.brokera.example",
            "mt4demo.brokera.example",
            "pellalix.brokera.example",
            "origin-pellalix.brokera.example",
            "push.brokera.example",
            "push1.brokera.example",
            "push2.brokera.example",
            "origin-push.brokera.example",
            "origin-push1.brokera.example",
            "origin-push2.brokera.example",
            "_www.brokera-uk.example",
            "origin-www.brokera-uk.example",
            "trade.brokerb.example",
            "origin-trade.brokerb.example",
            "mtlive.brokerc.example",
            "mtdemo.brokerc.example",
            "live.brokerd.example",
            "Live.brokerc.example",
            "demo.brokerd.example",
            "demo.brokerc.example",
            "_www.brokerd-uk.example",
            "_www.brokere-cn.example",
            "origin-www.brokere-cn.example",
            "_www.brokere.example",
            "origin-www.brokere.example",
            "advantagelite.brokera.example",
            "origin-advantagelite.brokera.example",
            "_www1.brokerf.example",
            "origin-www1.brokerf.example"
        };

        /// <summary>
        /// Receives the step count after each check. With the 29 listed domains, a full Execute run
        /// reports steps 1 to 4 + 4×29 = 120.
        /// </summary>
        public System.Action<int> ProgressCallback { get; set; }

        public Tools()
        {
            Output = new List<string>();
        }

        /// <summary>
        /// Get Public IP Information
        /// </summary>
        public void GetPublicIPInfo()
        {
            Output.Add(PublicIP.GetPublicIP());

        }

        /// <summary>
        /// GetRouteTable
        /// </summary>
        public void GetRouteTable()
        {
            Output.Add(RouteTableHelper.GetRouteTable());
        }

        /// <summary>
        /// GetIPConfig
        /// </summary>
        public void GetIPConfig()
        {
            Output.Add(IPConfigHelper.RunIPConfig());
        }

        /// <summary>
        /// GetNetstat
        /// </summary>
        public void GetNetstat()
        {
            Output.Add(Netstat.RunNetstat());
        }

        /// <summary>
        /// GetTraceRoute
        /// </summary>
        /// <param name="domain">Target domain to run trace route for</param>
        public void GetTraceRoute(string domain)
        {
            Output.Add(TraceRoute.RunTrace(domain));
        }

        /// <summary>
        /// GetPing
        /// </summary>
        /// <param name="domain">Target domain to run ping for</param>
        public void GetPing(string domain)
        {
            Output.Add(PingHelper.RunPing(domain));
        }

        /// <summary>
        /// GetDNS
        /// </summary>
        /// <param name="domain">Target domain to run dns for</param>
        public void GetDNS(string domain)
        {
            Output.Add(DNSHelper.RunLookup(domain));
        }

        /// <summary>
        /// GetTelnetHelper
        /// </summary>
        /// <param name="domain">Target domain to run telnet for</param>
        public void GetTelnet(string domain)
        {
            Output.Add(TelnetHelper.RunTelnet(domain));
        }

        /// <summary>
        /// Preform all the functions in the IFE_Network_Diagnostics
        /// </summary>
        public List<string> Execute( CancellationToken cancellationToken)
        {
            // Cancellation is only checked between steps, so a running check such as a long trace
            // route finishes before Execute returns. The returned list is Output itself.
            _cancellationToken = cancellationToken;
            _step = 0;

            Debug.WriteLine("IP Config");
            GetIPConfig();
            // Each IncreaseStep both reports progress and, if cancellation was requested, ends the
            // run early with the reports gathered so far.
            if (IncreaseStep())
            {
                return Output;
            }
            Debug.WriteLine("Public IP Address");
            GetPublicIPInfo();
            if (IncreaseStep())
            {
                return Output;
            }
            Debug.WriteLine("Get Route Table");
            GetRouteTable();
            if (IncreaseStep())
            {
                return Output;
            }
            Debug.WriteLine("Get Netstat");
            GetNetstat();
            if (IncreaseStep())
            {
                return Output;
            }

            Debug.WriteLine("Trace Route");
            // Each per-domain loop adds one report per domain, in Domains order, and checks for
            // cancellation after each one.
            foreach (var domain in Domains)
            {
                GetTraceRoute(domain);
                if (IncreaseStep())
                {
                    return Output;
                }
            }

            foreach (var domain in Domains)
            {
                GetPing(domain);
                if (IncreaseStep())
                {
                    return Output;
                }
            }

            Debug.WriteLine("Get DNS");
            foreach (var domain in Domains)
            {
                GetDNS(domain);
                if (IncreaseStep())
                {
                    return Output;
                }
            }

            Debug.WriteLine("Get Telnet");
            foreach (var domain in Domains)
            {
                GetTelnet(domain);
                if (IncreaseStep())
                {
                    return Output;
                }
            }

            return Output;
        }

        /// <summary>
        /// Increments before reporting, so the first callback gets 1. The callback is still invoked
        /// on the step where cancellation is detected.
        /// </summary>
        private bool IncreaseStep()
        {
            _step++;
            if (ProgressCallback != null)
            {
                ProgressCallback.Invoke(_step);
            }

            return _cancellationToken.IsCancellationRequested;
        }
    }
}
