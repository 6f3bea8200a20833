/*
 * Builds the value sources sampled by performance-counter diagnostics. The list starts with a
 * wall-clock time column, followed by Windows performance counters for the processor, the current
 * process, CLR memory, exceptions and threads, available system memory, and the logical disk that
 * holds the executing assembly. A networking counter is added only when performance counters are
 * enabled in the app's system.net configuration. Each counter is wrapped in a
 * PerformanceCounterSource that can scale values and rename its column. Counters that fail to
 * construct are logged and dropped, so the returned sequence can be shorter than the list built
 * here.
 */
namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Diagnostics
{
	using System;
        
    using System.Collections.Generic;
    using System.Configuration;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net.Configuration;
    using System.Reflection;
    using System.Runtime.Versioning;



    using IxneDor.Logging;



    /// <summary>
    /// Creates string sources.
    /// </summary>
    public class StringSourceFactory : IStringSourceFactory
    {
        private readonly ILogger _logger;

        public StringSourceFactory(ILogger logger)
        {
            _logger = logger;
        }

        /// <inheritdoc />
        public IEnumerable<IStringSource> GetPerformanceCounters()
        {
            // A root such as C:\ is trimmed to C:, the form LogicalDisk counter instances take.
            var drive = Path.GetPathRoot(Assembly.GetExecutingAssembly().Location).TrimEnd('\\');
            // The process name, without extension, is the instance name for the Process and CLR
            // counters.
            var process = Process.GetCurrentProcess().ProcessName;
            // A scale of 1048576 (1024 * 1024) turns bytes into megabytes: a Private Bytes reading
            // of 52428800 is recorded as 50. Counters given no scale are recorded as read.
            var items = new List<IStringSource>
            {
                new TimeSource(),
                CreateStringSource("Processor", "% Processor Time", "_Total"),
                CreateStringSource("Process", "% Processor Time", process, null, "Process % Processor Time"),
                CreateStringSource("Process", "Private Bytes", process, 1048576),
                CreateStringSource("Process", "Working Set", process, 1048576),
                CreateStringSource("Process", "Working Set - Private", process, 1048576),
                CreateStringSource("Process", "Thread Count", process),
                CreateStringSource(".NET CLR Memory", "# Bytes in all heaps", process, 1024 * 1024),
                CreateStringSource(".NET CLR Memory", "# Total committed Bytes", process, 1024 * 1024),
                CreateStringSource(".NET CLR Memory", "# Total reserved Bytes", process, 1024 * 1024),
                CreateStringSource(".NET CLR Memory", "Allocated Bytes/sec", process),
                CreateStringSource(".NET CLR Memory", "Large Object Heap size", process, 1024 * 1024),
                CreateStringSource(".NET CLR Memory", "# GC Handles", process),
                CreateStringSource(".NET CLR Memory", "% Time in GC", process),
                CreateStringSource(".NET CLR Memory", "# Induced GC", process),
                CreateStringSource(".NET CLR Memory", "Gen 2 heap size", process, 1024 * 1024),
                CreateStringSource(".NET CLR Memory", "# Gen 2 Collections", process),
                CreateStringSource("Memory", "Available MBytes"),
                CreateStringSource(".NET CLR Exceptions", "# of Exceps Thrown / sec", process),
                CreateStringSource(".NET CLR LocksAndThreads", "# of current physical threads", process),
                CreateStringSource("LogicalDisk", "Avg. Disk Queue Length", drive),
                CreateStringSource("LogicalDisk", "Avg. Disk Bytes/Read", drive),
                CreateStringSource("LogicalDisk", "Avg. Disk Bytes/Write", drive)
            };
            if (IsNetworkingPerformanceCountersEnabled())
            {
                // The networking category names its instances by a version-safe form of the exe
                // name rather than by the bare process name.
                var instanceName = VersioningHelper.MakeVersionSafeName(process + ".exe", ResourceScope.Machine, ResourceScope.AppDomain);
                items.Add(CreateStringSource(".NET CLR Networking 4.0.0.0", "HttpWebRequests Created/Sec", instanceName));
            }

            // Entries are null where CreateStringSource caught a failure, and they are filtered
            // out here.
            return items.Where(x => x != null);
        }

        /// <summary>
        /// Determines whether [is networking performance counters enabled].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is networking performance counters enabled]; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsNetworkingPerformanceCountersEnabled()
        {
            // Reads the system.net section group from the executable's own configuration file.
            var netSectionGroup = ((NetSectionGroup)ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).SectionGroups.Get("system.net"));
            return netSectionGroup.Settings.PerformanceCounters.Enabled;
        }

        /// <summary>
        /// Any exception from constructing the counter is logged at Info level and turned into
        /// null, so one missing category does not stop the others.
        /// </summary>
        private IStringSource CreateStringSource(string category, string counterName, string instance = null, int? scale = null, string alias = null)
        {
            try
            {
                return new PerformanceCounterSource(category, counterName, instance, scale, alias);
            }
            catch (Exception e)
            {
                _logger.Info("Fail to create  performance counter Category: {0} Counter: {1} \n Error{2} ", category, counterName, e);
            }

            return null;
        }

        /// <summary>
        /// Gives time.
        /// </summary>
        internal sealed class TimeSource : IStringSource
        {
            /// <inheritdoc/>
            public string Name
            {
                get { return "Time"; }
            }

            /// <inheritdoc/>
            public string GetValue()
            {
                // Invariant culture keeps the time format independent of the user's locale.
                return DateTime.Now.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gives performance counter value.
        /// </summary>
        internal sealed class PerformanceCounterSource : IStringSource, IDisposable
        {
            private PerformanceCounter _performanceCounter;
            private readonly int? _scale;
            private readonly string _alias;

            public PerformanceCounterSource(string categoryName, string counterName, string instanceName, int? scale = null, string alias = null)
            {
                // A null instance becomes an empty string, which is how single-instance categories
                // such as Memory are addressed.
                _performanceCounter = new PerformanceCounter(categoryName, counterName, instanceName ?? string.Empty);
                _scale = scale;
                _alias = alias;
            }

            /// <inheritdoc />
            public string Name
            {
                // The alias replaces the counter name as the column header. It tells the
                // per-process % Processor Time apart from the machine-wide one with the same
                // counter name.
                get { return _alias ?? _performanceCounter.CounterName; }
            }

            /// <inheritdoc />
            public string GetValue()
            {
                try
                {
                    // For rate counters, the first NextValue call returns 0, so the first row can
                    // show 0. Scaling divides the float reading by the integer scale. Any read
                    // error yields an empty string.
                    return _scale == null ? _performanceCounter.NextValue().ToString(CultureInfo.InvariantCulture) : (_performanceCounter.NextValue()/_scale.Value).ToString(CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }

            /// <inheritdoc />
            public void Dispose()
            {
                _performanceCounter.Dispose();
                // After disposal the field is null, so a later GetValue fails inside the try and
                // returns an empty string.
                _performanceCounter = null;
            }
        }
    }
}
