/*
 * Decides whether this process is the first holder of a named system mutex, which allows one
 * running instance per mutex name. _isFirstInstance is static, so IsFirstInstance reports the
 * result of the most recently constructed object. _ownsMutex records whether this process actually
 * holds the mutex, and Dispose releases it only in that case, which lets a later launch acquire
 * it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace GALVENO.UI.Core
{
    public class ApplicationSingleton : IDisposable
    {
        private static bool _isFirstInstance;

        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields",
            Justification = "Mutex for detecting launched copies of an application")]
        private readonly Mutex _preventSecondLaunchMutex;

        private bool _ownsMutex;

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
            Justification = "Property is used in other assemblies")]
        public bool IsFirstInstance => _isFirstInstance;

        public ApplicationSingleton(string mutexName)
        {
            // createdNew true means no process held the name, so this one created the mutex and
            // now owns it; otherwise ownership is not taken.
            _preventSecondLaunchMutex = new Mutex(initiallyOwned: true, name: mutexName, createdNew: out _isFirstInstance);
            _ownsMutex = _isFirstInstance;
        }

        public ApplicationSingleton(string mutexName, bool restartIsPending)
        {
            _preventSecondLaunchMutex = new Mutex(initiallyOwned: false, name: mutexName, createdNew: out _isFirstInstance);


            // When another process holds the name and a restart is pending, wait up to five
            // seconds for it to be released; success makes this the first instance and the owner.
            if (!_isFirstInstance && restartIsPending)
                _ownsMutex = _isFirstInstance = _preventSecondLaunchMutex.WaitOne(TimeSpan.FromSeconds(5));
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_ownsMutex)
            {
                // Cleared before the release so a second Dispose does not release again.
                _ownsMutex = false;
                _preventSecondLaunchMutex.ReleaseMutex();
            }
            _preventSecondLaunchMutex.Dispose();
        }
    }
}
