/*
 * Implements process termination by killing the current process directly.
 */
using System.Diagnostics;
using GALVENO.UI.Interfaces;

namespace GALVENO.UI.Core
{
	/// <inheritdoc />
	public class CurrentProcessManager : ICurrentProcessManager
	{
		/// <inheritdoc />
		public void Kill()
		{
			// Ends the process immediately, so no cleanup code runs.
			Process.GetCurrentProcess().Kill();
		}
	}
}
