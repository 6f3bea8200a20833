/*
 * Checks whether a TCP connection to port 443 of a host can be opened, and reports the outcome as
 * text for the diagnostics output. The name is resolved and only the first returned address is
 * tried, over an IPv4 socket. A connect failure is written with its message, while a resolution
 * failure lands in the outer catch with a generic line.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SolnoTix.Services.Diagnostics
{
    internal class TelnetHelper
    {
        /// <summary>
        /// Run telnet for the given targetAddress
        /// </summary>
        /// <param name="targetAddress">Target Address to run telnet address.</param>
        /// <returns>Results of the telnet test</returns>
        public static string RunTelnet(string targetAddress)
        {
            var results = new StringBuilder();
            results.AppendLine();
            results.AppendFormat("Telnet test for address {0}", targetAddress);
            results.AppendLine("----------------------------------------------");
            try
            {
                var ipAddresses = Dns.GetHostAddresses(targetAddress);

                using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                {
                    try
                    {
                        // Connect blocks until it succeeds or fails. If the first resolved address
                        // is IPv6, this IPv4 socket fails here, and that is reported like any
                        // other failed connection.
                        socket.Connect(ipAddresses[0], 443);
                    }
                    catch (Exception connectEx)
                    {
                        results.AppendFormat("Socket connection to address '{0}' failed on TCP port 443", targetAddress);
                        results.AppendLine(connectEx.Message);
                    }


                    if (socket.Connected)
                    {
                        results.AppendFormat("TCP connection to '{0}' successfully established...", targetAddress);
                        socket.Disconnect(true);
                    }
                }
            }
            catch (Exception)
            {
                results.AppendLine("An error occured during telnet test, like DNS failure.");
            }
            return results.ToString();

        }
    }
}
