using System;
using System.Net;
using System.Text;

namespace SolnoTix.Services.Diagnostics
{
    /// <summary>
    /// Check DNS associated with a given address
    /// </summary>
    internal class DNSHelper
    {
        /// <summary>
        /// Run DNS lookup for the given targetAddress
        /// </summary>
        /// <param name="targetAddress">Target Address to lookup DNS for.</param>
        /// <returns>Results of the DNS lookup.</returns>
        public static string RunLookup(string targetAddress)
        {
            var results = new StringBuilder();
            results.AppendLine();
            results.AppendFormat("DNS test for address {0}", targetAddress);
            results.AppendLine();
            results.AppendLine("----------------------------------------------");

            try
            {
                // Accepts a host name or an IP literal. Any lookup failure, including an unknown
                // host, is written into the report instead of being thrown, so callers always get
                // text back.
                var entry = Dns.GetHostEntry(targetAddress);
                var addresses = entry.AddressList;
                var aliases = entry.Aliases;

                results.AppendLine("Host name : " + entry.HostName);

                results.AppendLine("Aliases : ");

                // Aliases and addresses are written one per line, unindented. An empty list leaves
                // only its heading.
                foreach (var aliasName in aliases)
                {
                    results.AppendLine(aliasName);
                }

                results.AppendLine("IP Address list :");

                foreach (var address in addresses)
                {
                    results.AppendLine(address.ToString());
                }
            }
            catch (Exception ex)
            {
                results.AppendLine("Exception caught!!!" + ex);
            }

            return results.ToString();
        }
    }
}
