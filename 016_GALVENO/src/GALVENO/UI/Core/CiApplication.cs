/*
 * Abstract WPF application base that subclasses complete with an application key, a branch and a
 * bootstrapper. The static constructor sets the invariant UI culture as the default for new
 * threads and attaches the minidump error listener before any instance exists. OnStartup then
 * creates and runs the bootstrapper and detaches that listener, and OnExit lets the bootstrapper
 * exit before WPF's own exit. The explicit IApplication members forward to the underlying
 * Application.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using IxneDor.Collections;
using GALVENO.Services.Logging;
using GALVENO.UI.Interfaces;
using Environment = System.Environment;

namespace GALVENO.UI.Core
{
	public abstract class CiApplication : Application, IApplication
	{
		public const string CiAppKey = "CiAppKey";

		/// <summary>
		/// Gets the running application.
		/// </summary>
		public static CiApplication CiCurrent => (CiApplication)Current;

		public abstract string ApplicationKey { get; }

        public abstract string Branch { get; }

		protected abstract Bootstrapper CreateBootstrapper();


		/// <summary>
		/// Gets or sets the bootstrapper instance in use
		/// </summary>
		/// <value>The bootstrapper.</value>
		protected Bootstrapper Bootstrapper { get; private set; }



		#region Implementation of IApplication


		/// <summary>
		/// Taken from the entry assembly, so it reports the host executable's version rather than
		/// this library's.
		/// </summary>
		public virtual Version Version => Assembly.GetEntryAssembly().GetName().Version;

        public string FullVersionText
        {
            get
            {
                return this.Version.ToString();
            }
        }
        
        /// <summary>
        /// Virtual, and transparent unless a subclass chooses a colour.
        /// </summary>
        public virtual Color VersionLabelColor
        { 
            get
            {
                return Colors.Transparent;
            }
        }

        #endregion

        public void SetEnvironmentVariable()
		{
			// Process scope only: the variable is visible to this process and to child processes
			// started afterwards.
			Environment.SetEnvironmentVariable(CiAppKey, this.ApplicationKey, EnvironmentVariableTarget.Process);
		}

		static CiApplication()
		{
			CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.InvariantCulture;
			MiniDump.AttachErrorListener();
		}

		/// <summary>
		/// Subclasses should call the base class to make sure things get initialized and run.
		/// </summary>
		/// <param name="e">Event data.</param>
		protected override void OnStartup(StartupEventArgs e)
		{
			base.OnStartup(e);
			// The bootstrapper is created only after base.OnStartup, and the error listener is
			// removed only after Run returns, so the listener covers everything up to that point.
			this.Bootstrapper = CreateBootstrapper();
			this.Bootstrapper.Run();
			MiniDump.DetachErrorListener();
		}

		/// <summary>
		/// Performs shutdown procedures for the app
		/// </summary>
		/// <param name="e">Event data.</param>
		protected override void OnExit(ExitEventArgs e)
		{
			// Null-conditional because exit can occur before OnStartup has assigned a
			// bootstrapper.
			Bootstrapper?.Exit();
			base.OnExit(e);
		}

		#region Implementation of IApplication


		void IApplication.Shutdown()
		{
			this.Shutdown();
		}

		ResourceDictionary IApplication.Resources => this.Resources;

        Window IApplication.MainWindow
        {
            get { return this.MainWindow; }
            set { this.MainWindow = value; }
        }

        ShutdownMode IApplication.ShutdownMode
        {
            get { return this.ShutdownMode; }
            set { this.ShutdownMode = value; }
        }

        WindowCollection IApplication.Windows => this.Windows;

        event System.Windows.Threading.DispatcherUnhandledExceptionEventHandler IApplication.DispatcherUnhandledException
		{
			add { this.DispatcherUnhandledException += value; }
			remove { this.DispatcherUnhandledException -= value; }
		}

		object IApplication.FindResource(object resourceKey)
		{
			return this.FindResource(resourceKey);
		}

		#endregion
	}
}
