/*
 * Lists the machine's current TCP connections, one line each with local address and port, remote
 * address and port, and TCP state. The data comes from the IPGlobalProperties snapshot, not from
 * an external process. If anything throws, the message goes to the console and a failure line is
 * appended after whatever lines were already written.
 */
using System;
using System.Net;
using System.Text;
using System.Net.NetworkInformation;


namespace SolnoTix.Services.Diagnostics
{
    /// <summary>
    /// Run netstat on local host
    /// </summary>
    internal class Netstat
    {
        /// <summary>
        /// Run netstat 
        /// </summary>
        /// <returns>Results of netstat</returns>
        public static string RunNetstat()
        {
            var results = new StringBuilder();

            try
            {
                results.AppendLine("Collecting Nestat data...");
                results.AppendLine("----------------------------------------------");
                IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
                IPEndPoint[] ipEndPoints = properties.GetActiveTcpListeners();
                // Each connection gives one formatted line; with no connections the report is only
                // the two header lines.
                foreach (var tcpi in properties.GetActiveTcpConnections())
                {
                    results.AppendLine(String.Format("Local : {0}:{1} | Remote : {2}:{3} | State : {4}",
                        tcpi.LocalEndPoint.Address,
                        tcpi.LocalEndPoint.Port,
                        tcpi.RemoteEndPoint.Address,
                        tcpi.RemoteEndPoint.Port,
                        tcpi.State));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                results.AppendLine("Unable to netstat information...");
            }

            return results.ToString();

        }
    }
}
