/*
 * Approximates a trace route by sending ICMP echoes to the host's first resolved address with TTL
 * 1, 2 and so on up to 15, one probe per TTL. Each probe adds a line with the hop number, the
 * elapsed time measured by a Stopwatch, and the replying address. It stops at the first successful
 * echo and otherwise ends after 15 hops. Resolution or send failures are caught and reported as
 * one error line after the header.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;

namespace SolnoTix.Services.Diagnostics
{
    /// <summary>
    /// Run Trace Route
    /// </summary>
    internal class TraceRoute
    {
        /// <summary>
        /// Run trace route for the given target address
        /// </summary>
        /// <param name="targetAddress">Target address to run trace route for</param>
        /// <returns>The results of trace route</returns>
        public static string RunTrace(string targetAddress)
        {
            var results = new StringBuilder();
            results.AppendFormat("Trace Route test for address {0}", targetAddress);
            results.AppendLine("----------------------------------------------");

            try
            {
                var entry = Dns.GetHostEntry(targetAddress);
                // Only the first address from DNS is traced; an empty address list throws and ends
                // in the catch.
                var remoteAddress = entry.AddressList[0];

                var traceResults = new StringBuilder();

                using (var ping = new System.Net.NetworkInformation.Ping())
                {
                    var packOptions = new PingOptions {DontFragment = true, Ttl = 1};

                    var roundTripTime = new byte[32];
                    var timer = new Stopwatch();

                    packOptions.DontFragment = true;
                    packOptions.Ttl = 1;

                    const int maxHops = 15;
                    traceResults.AppendFormat("Tracing route to {0} over a maximum of {1} hops:", remoteAddress, maxHops);
                    traceResults.AppendLine();

                    // ttl is only the printed hop label; the TTL actually sent is packOptions.Ttl.
                    // That starts at 1 and is incremented at the end of each unsuccessful pass, so
                    // the two stay equal.
                    for (var ttl = 1; ttl < maxHops + 1; ttl++)
                    {
                        timer.Reset();
                        timer.Start();

                        // A router where the TTL runs out typically answers with TtlExpired and
                        // its own address in pingReply.Address. The 1000 ms is the timeout for
                        // each probe.
                        var pingReply = ping.Send(remoteAddress, 1000, new byte[32], packOptions);

                        timer.Stop();

                        traceResults.AppendFormat("{0}\t{1} ms\t{2}", ttl, timer.ElapsedMilliseconds, pingReply.Address);

                        if (pingReply.Status == IPStatus.Success)
                        {
                            traceResults.AppendLine();
                            traceResults.AppendLine("Trace complete.");
                            break;
                        }

                        traceResults.AppendLine();
                        packOptions.Ttl++;
                    }
                }

                results.Append(traceResults);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                results.AppendLine("An error occured during trace route test, likely DNS failure.");
            }

            return results.ToString();
        }

        
    }
}
