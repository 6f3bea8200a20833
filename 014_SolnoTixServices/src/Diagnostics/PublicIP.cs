/*
 * Finds the machine's public IP address by requesting a fixed HTTP page and cutting the address
 * out of the response text. The result is a short report for the diagnostics output; on failure
 * the report says the connection to that URL failed.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace SolnoTix.Services.Diagnostics
{
    /// <summary>
    /// Get Public IP nddress
    /// </summary>
    internal class PublicIP
    {
        /// <summary>
        /// Get Public IP Address
        /// </summary>
        /// <returns>Public IP Address</returns>
        public static string GetPublicIP()
        {
            var results = new StringBuilder();
            results.AppendLine("Getting public IP information...");
            results.AppendLine("----------------------------------------------");
            try
            {
                string externalIP =
                    new StreamReader(
                        WebRequest.Create("http://checkip.dyndns.org").GetResponse().GetResponseStream()).ReadToEnd()
                        .Trim().Split(':')[1].Substring(1).Split('<')[0];

                results.AppendLine(string.Format("Public IP - {0}", externalIP));

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                results.AppendLine(string.Format("Unable to obtain Public IP address as connection to url '{0}' failed...", "http://checkip.dyndns.org"));

            }
            results.AppendLine();
            return results.ToString();

        }
    }
}
