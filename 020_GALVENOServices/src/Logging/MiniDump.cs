namespace GALVENO.Services.Logging
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Writes a memory dump of the process when an exception is not handled, for failures that
    /// happen before the logs are set up (startup). The dump goes to the user's temporary folder.
    /// </summary>
    public static class MiniDump
    {
        private const int MiniDumpWithDataSegs = 0x1;
        private const int MiniDumpWithHandleData = 0x4;
        private const int MiniDumpWithUnloadedModules = 0x20;
        private const int MiniDumpWithThreadInfo = 0x1000;

        private static readonly object SyncRoot = new object();
        private static bool _attached;

        /// <summary>
        /// Starts writing a dump on an unhandled exception; calling it again does nothing.
        /// </summary>
        public static void AttachErrorListener()
        {
            lock (SyncRoot)
            {
                if (_attached)
                {
                    return;
                }

                AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
                _attached = true;
            }
        }

        public static void DetachErrorListener()
        {
            lock (SyncRoot)
            {
                if (!_attached)
                {
                    return;
                }

                AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
                _attached = false;
            }
        }

        /// <summary>
        /// Writes the dump; returns its path, or null when it could not be written.
        /// </summary>
        public static string Write()
        {
            using (var process = Process.GetCurrentProcess())
            {
                var path = Path.Combine(
                    Path.GetTempPath(),
                    string.Format(CultureInfo.InvariantCulture, "{0}_{1:yyyyMMdd_HHmmss}.dmp", process.ProcessName, DateTime.Now));
                try
                {
                    using (var file = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                    {
                        var type = MiniDumpWithDataSegs | MiniDumpWithHandleData | MiniDumpWithUnloadedModules | MiniDumpWithThreadInfo;
                        return MiniDumpWriteDump(process.Handle, process.Id, file.SafeFileHandle.DangerousGetHandle(), type, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero)
                            ? path
                            : null;
                    }
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is DllNotFoundException || e is EntryPointNotFoundException)
                {
                    return null;
                }
            }
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Write();
        }

        [DllImport("dbghelp.dll", SetLastError = true)]
        private static extern bool MiniDumpWriteDump(IntPtr hProcess, int processId, IntPtr hFile, int dumpType, IntPtr exceptionParam, IntPtr userStreamParam, IntPtr callbackParam);
    }
}
