/*
 * Builds a text report of the local Ethernet and Wi-Fi adapters for the diagnostics output. For
 * each such adapter it writes name, description, receive-only flag, type, operational status,
 * speed and MAC address, then its unicast, DNS and DHCP server addresses. Other adapter types,
 * such as loopback or tunnel, are left out. IPv6 addresses are filtered out of every address list.
 * Tools.GetIPConfig adds the returned string as one entry of its Output.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;

namespace SolnoTix.Services.Diagnostics
{
    /// <summary>
    /// Run IPconfig on local host
    /// </summary>
    internal class IPConfigHelper
    {
        /// <summary>
        /// Run IPConfig on host machine
        /// </summary>
        /// <returns>Results of IPConfig</returns>
        public static string RunIPConfig()
        {
            var results = new StringBuilder();
 
            // On any exception only the message goes to the console, and the partial report built
            // so far is still returned with no error line added to it.
            try
            {
                results.AppendLine("Network Interfaces");
                results.AppendLine("----------------------------------------------");
                foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                {
                    // Only 802.11 wireless and Ethernet adapters pass; any other
                    // NetworkInterfaceType is skipped entirely, so a machine with neither gets
                    // only the two header lines.
                    if (adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 || adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                    {
                        results.AppendLine(string.Format("Interface - {0}", adapter.Name));
                        results.AppendLine(string.Format("  Description - {0}", adapter.Description));
                        results.AppendLine(string.Format("  IsReceieveOnly - {0}", adapter.IsReceiveOnly));
                        results.AppendLine(string.Format("  NetworkInterfaceType - {0}", adapter.NetworkInterfaceType));
                        results.AppendLine(string.Format("  OperationalStatus - {0}", adapter.OperationalStatus));
                        // Speed is the raw value the adapter reports, in bits per second.
                        results.AppendLine(string.Format("  Speed - {0}", adapter.Speed));
                        results.AppendLine(string.Format("  MACAddress - {0}", adapter.GetPhysicalAddress()));

                        IPInterfaceProperties properties = adapter.GetIPProperties();

                        results.AppendLine("  IP Addresses - ");

                        foreach (UnicastIPAddressInformation item in properties.UnicastAddresses)
                        {
                            // Only InterNetwork (IPv4) addresses are written, so an adapter with
                            // only IPv6 addresses gets this heading with nothing under it.
                            if (item.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                results.AppendLine(string.Format("    IP Address - {0}", item.Address));
                            }
                        }

                        results.AppendLine("  DNS Addresses - ");

                        //  Print DNS addresses.
                        foreach (IPAddress address in properties.DnsAddresses)
                        {
                            if (address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                results.AppendLine(string.Format("    DNS Address - {0}", address));
                            }
                        }

                        results.AppendLine("  DhcpServers - ");


                        foreach (IPAddress address in properties.DhcpServerAddresses)
                        {
                            if (address.AddressFamily == AddressFamily.InterNetwork )
                            {
                                results.AppendLine(string.Format("    DhcpServer Address - {0}", address));
                                // Because of the filter above, this line always prints
                                // InterNetwork.
                                results.AppendLine(string.Format("    DhcpServer Address Type - {0}", address.AddressFamily));
                            }
                        }
                    }
                }
                // Ends the report with a blank line.
                results.AppendLine();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return results.ToString();

        }
    }
}
