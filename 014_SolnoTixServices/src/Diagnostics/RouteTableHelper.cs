/*
 * Captures the output of 'route print', run through cmd.exe with no window, as a report for the
 * diagnostics output. Standard output and standard error lines are both appended, through one
 * handler, to a single static StringBuilder as they arrive. GetRouteTable clears that buffer
 * first, so Result shows only the most recent run.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace SolnoTix.Services.Diagnostics
{
    /// <summary>
    /// Get route table
    /// </summary>
    internal class RouteTableHelper
    {
        private static readonly StringBuilder StringBuilder = new StringBuilder();

        public static string Result => StringBuilder.ToString();

        /// <summary>
        /// Get Route table
        /// </summary>
        /// <returns>Route table</returns>
        public static string GetRouteTable()
        {
            StringBuilder.Clear();
            StringBuilder.AppendLine("Getting route table information...");
            StringBuilder.AppendLine("----------------------------------------------");

            try
            {
                using (var routeTableProcess = Process.Start(new ProcessStartInfo
                {
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    FileName = "cmd.exe",
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    Arguments = "/c \"route print\""
                }))
                {
                    routeTableProcess.OutputDataReceived += OnDataRecieved;
                    routeTableProcess.ErrorDataReceived += OnDataRecieved;
                    routeTableProcess.BeginOutputReadLine();
                    routeTableProcess.BeginErrorReadLine();
                    // The parameterless WaitForExit also waits for the asynchronously read streams
                    // to reach their end, so the buffer holds all output when it is returned
                    // below.
                    routeTableProcess.WaitForExit();
                }
            }

            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                StringBuilder.AppendLine(string.Format("Unable to obtain route table information...", new object[0]));
            }

            return StringBuilder.ToString();
        }

        /// <summary>
        /// Runs once per received line; e.Data is null when a stream closes, which appends just a
        /// line break.
        /// </summary>
        private static void OnDataRecieved(object sender, DataReceivedEventArgs e)
        {
            StringBuilder.AppendLine(e.Data);
        }
    }
}
