namespace IxneDor.Helpers
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// Helpers for other running processes: bringing their window forward and reading their
    /// environment (e.g. to find the instance of an application started with a given key).
    /// </summary>
    public static class ProcessHelper
    {
        /// <summary>
        /// ShowWindow command that restores a minimised window to its earlier size and place.
        /// </summary>
        private const int SwRestore = 9;
        private const int ProcessBasicInformation = 0;
        /// <summary>
        /// Only the rights the reads need: query information for NtQueryInformationProcess and VM
        /// read for ReadProcessMemory.
        /// </summary>
        private const uint ProcessQueryInformation = 0x0400;
        private const uint ProcessVmRead = 0x0010;

        /// <summary>
        /// Restores the main window of the process when it is minimised and brings it to the front.
        /// </summary>
        public static void ActivateMainWindow(Process process)
        {
            var handle = process.MainWindowHandle;
            // A process without a main window gives a zero handle, and nothing is done.
            if (handle == IntPtr.Zero)
                return;

            // Only a minimised window is restored, so a maximised one keeps its state.
            if (NativeMethods.IsIconic(handle))
                NativeMethods.ShowWindow(handle, SwRestore);

            // The result is not checked, so a refused switch passes silently.
            NativeMethods.SetForegroundWindow(handle);
        }

        /// <summary>
        /// The environment variables of a running process, read from its memory. The process must
        /// be of the same bitness as this one. Names are matched ignoring case; a missing name gives null.
        /// </summary>
        public static StringDictionary GetEnvironmentVariables(Process process)
        {
            // SetLastError on the import lets GetLastWin32Error report why opening failed, e.g.
            // access denied.
            var handle = NativeMethods.OpenProcess(ProcessQueryInformation | ProcessVmRead, false, process.Id);
            if (handle == IntPtr.Zero)
                throw new Win32Exception(Marshal.GetLastWin32Error());

            // The handle is closed even when reading or parsing throws.
            try
            {
                return Parse(ReadEnvironmentBlock(handle));
            }
            finally
            {
                NativeMethods.CloseHandle(handle);
            }
        }

        private static string ReadEnvironmentBlock(IntPtr handle)
        {
            // The offsets below depend on this process's pointer size, which is why the target
            // must have the same bitness.
            var is64 = IntPtr.Size == 8;
            var info = new ProcessBasicInformationData();
            int returned;
            // Class 0 fills in the PEB address. The result is an NTSTATUS where 0 is success, not
            // a Win32 error code, hence the message-only exception.
            var status = NativeMethods.NtQueryInformationProcess(handle, ProcessBasicInformation, ref info, Marshal.SizeOf(info), out returned);
            if (status != 0)
                throw new Win32Exception("NtQueryInformationProcess failed with status " + status);

            // PEB.ProcessParameters, then RTL_USER_PROCESS_PARAMETERS.Environment and EnvironmentSize.
            var parameters = ReadPointer(handle, info.PebBaseAddress + (is64 ? 0x20 : 0x10));
            var environment = ReadPointer(handle, parameters + (is64 ? 0x80 : 0x48));
            var size = (long)ReadPointer(handle, parameters + (is64 ? 0x3F0 : 0x290));

            // The buffer is as large as the size the target reports.
            var buffer = new byte[size];
            IntPtr read;
            if (!NativeMethods.ReadProcessMemory(handle, environment, buffer, new IntPtr(buffer.Length), out read))
                throw new Win32Exception(Marshal.GetLastWin32Error());

            // Only the bytes actually read are decoded. The block is UTF-16, with entries
            // separated by NUL characters.
            return Encoding.Unicode.GetString(buffer, 0, (int)read);
        }

        private static IntPtr ReadPointer(IntPtr handle, IntPtr address)
        {
            var buffer = new byte[IntPtr.Size];
            IntPtr read;
            if (!NativeMethods.ReadProcessMemory(handle, address, buffer, new IntPtr(buffer.Length), out read))
                throw new Win32Exception(Marshal.GetLastWin32Error());

            // The width read matches this process's pointers.
            return IntPtr.Size == 8 ? new IntPtr(BitConverter.ToInt64(buffer, 0)) : new IntPtr(BitConverter.ToInt32(buffer, 0));
        }

        private static StringDictionary Parse(string block)
        {
            var result = new StringDictionary();
            // Empty entries from the closing NUL characters are dropped by the length check.
            foreach (var entry in block.Split('\0'))
            {
                // Entries look like NAME=value; hidden per-drive entries start with '='.
                if (entry.Length < 2)
                    continue;

                // Searching from index 1 keeps a leading '=' in the name. The first '=' after it
                // ends the name, so values may contain '='.
                var separator = entry.IndexOf('=', 1);
                if (separator < 0)
                    continue;

                // StringDictionary stores keys in lower case, so lookups ignore case and a later
                // duplicate overwrites.
                result[entry.Substring(0, separator)] = entry.Substring(separator + 1);
            }

            return result;
        }

        /// <summary>
        /// Sequential IntPtr fields follow the native structure's layout for either bitness.
        /// Marshal.SizeOf gives the length passed to the query.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct ProcessBasicInformationData
        {
            public IntPtr ExitStatus;
            public IntPtr PebBaseAddress;
            public IntPtr AffinityMask;
            public IntPtr BasePriority;
            public IntPtr UniqueProcessId;
            public IntPtr InheritedFromUniqueProcessId;
        }

        private static class NativeMethods
        {
            [DllImport("user32.dll")]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool SetForegroundWindow(IntPtr hWnd);

            [DllImport("user32.dll")]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

            [DllImport("user32.dll")]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool IsIconic(IntPtr hWnd);

            [DllImport("kernel32.dll", SetLastError = true)]
            public static extern IntPtr OpenProcess(uint desiredAccess, bool inheritHandle, int processId);

            [DllImport("kernel32.dll", SetLastError = true)]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool CloseHandle(IntPtr handle);

            [DllImport("kernel32.dll", SetLastError = true)]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool ReadProcessMemory(IntPtr process, IntPtr baseAddress, byte[] buffer, IntPtr size, out IntPtr numberOfBytesRead);

            /// <summary>
            /// No SetLastError: the function returns its status directly.
            /// </summary>
            [DllImport("ntdll.dll")]
            public static extern int NtQueryInformationProcess(IntPtr process, int informationClass, ref ProcessBasicInformationData information, int length, out int returnLength);
        }
    }
}
