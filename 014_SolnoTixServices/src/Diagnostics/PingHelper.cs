/*
 * Sends one ICMP echo to the given host and writes either the reply details or the failure status
 * into a text report for the diagnostics output. The echo carries a 32-byte ASCII payload with the
 * don't-fragment flag set and waits at most 1000 ms. Exceptions thrown by Send, such as for a host
 * name that cannot be resolved, are caught and turned into a single error line.
 */
using System;
using System.Net.NetworkInformation;
using System.Text;

namespace SolnoTix.Services.Diagnostics
{
    /// <summary>
    /// Ping host
    /// </summary>
    internal class PingHelper

    {
        /// <summary>
        /// Run ping for the given targetAddress
        /// </summary>
        /// <param name="targetAddress">Target Address to Ping.</param>
        /// <returns></returns>
        public static string RunPing(String targetAddress)
        {
            StringBuilder results = new StringBuilder();

            results = results.AppendLine(String.Format("Ping test for address {0}",targetAddress));

            var ping = new Ping();
            var packOptions = new PingOptions();
            packOptions.DontFragment = true;

            var pingData = Encoding.ASCII.GetBytes("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
            var timeout = 1000; //1 second

            try
            {
                var pingReply = ping.Send(targetAddress, timeout, pingData, packOptions);
                results.AppendLine();
                results.AppendLine(String.Format("Ping test for address {0}", targetAddress));
                results.AppendLine("----------------------------------------------");

                // Round trip time is in milliseconds, and on success Options holds the reply's TTL
                // and don't-fragment flag.
                if (pingReply.Status == IPStatus.Success)
                {
                    results.AppendLine(String.Format("Address: {0}", pingReply.Address));
                    results.AppendLine(String.Format("RoundTrip time: {0}", pingReply.RoundtripTime));
                    results.AppendLine(String.Format("Time to live: {0}", pingReply.Options.Ttl));
                    results.AppendLine(String.Format("Don't fragment: {0}", pingReply.Options.DontFragment));
                    results.AppendLine(String.Format("Buffer size: {0}", pingReply.Buffer.Length));
                }
                else
                {
                    // Any non-success IPStatus, such as TimedOut after the 1000 ms limit, is
                    // written out by its enum name.
                    results.AppendLine("Ping failure");
                    results.AppendLine(pingReply.Status.ToString());
                }

                ping.Dispose();
            }
            catch (Exception)
            {
                results.AppendLine("An error occured during ping test, likely DNS failure.");
            }
            return results.ToString();
        }
    }
}
