/*
 * Puts the WPF Application members callers use behind an interface: resources, windows, shutdown
 * and dispatcher exceptions. It adds version, branch, application key and environment setup
 * members.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

namespace GALVENO.UI.Interfaces
{
	public interface IApplication
	{
		event DispatcherUnhandledExceptionEventHandler DispatcherUnhandledException;

		void SetEnvironmentVariable();
		object FindResource(object resourceKey);
		string ApplicationKey { get; }
		string Branch { get; }
		string FullVersionText { get; }
		void Shutdown();
		ResourceDictionary Resources { get; }

		Window MainWindow { get; set; }

		System.Version Version { get; }
		Color VersionLabelColor { get; }
		ShutdownMode ShutdownMode { get; set; }
		WindowCollection Windows { get; }
	}
}
