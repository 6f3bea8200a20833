/*
 * Base bootstrapper that runs application startup: it builds the application logger, registers the
 * path provider, logger and dispatcher services in the LightInject container, loads the module
 * catalog from XAML, and publishes the localization and theme registries as application resources.
 * It then creates the shell through IViewFactory, makes it the main window and shows it. The
 * constructor also starts a background dump of environment and hardware details into the logs
 * folder.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows;
using IxneDor.Core;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using IxneDor.SystemEnvironment;
using GALVENO.Services;
using GALVENO.Services.Logging;
using GALVENO.Services.Storage;
using GALVENO.UI.Interfaces;
using GALVENO.UI.Themes;
using LightInject;
using Prism.Logging;
using Prism.Modularity;
using Prism.Regions;

namespace GALVENO.UI.Core
{
	[ExcludeFromCodeCoverage]
	public abstract class CiBootstrapper : CommonBootstrapper
	{
		private const string LocalizationRegistryKey = "Localization";
		protected const string PropertyRegistryKey = "Properties";
		private const string ThemeRegistryKey = "Theme";

		protected abstract string ModuleCatalogUri { get; }
		/// <summary>
		/// Static and assigned only in RegisterResources, so it is null until that step runs.
		/// </summary>
		public static IThemeRegistry ThemeRegistry { get; private set; }
		protected ILogger Log { get; set; }
		protected IPathProvider PathProvider { get; }

		protected CiBootstrapper(IApplication application, IPathProvider pathProvider) :
			base(application)
		{
			PathProvider = pathProvider;
			// The delegate's BeginInvoke runs WriteSystemInfo on a pool thread, so construction
			// does not wait for the system information dump.
			new Action(WriteSystemInfo).BeginInvoke(null, null);
		}

		#region Protected methods

		/// <summary>
		///     Creates the Shell object.
		/// </summary>
		protected override DependencyObject CreateShell()
		{
			// Returns null because the shell is created in InitializeShell, which needs the
			// container and region manager.
			return null;
		}

		protected override ILoggerFacade CreateLogger()
		{
			Log = CreateAppLogger();
			// The cast holds because Log was just assigned the AppLogger returned by
			// CreateAppLogger.
			AppLogger.Default = (AppLogger)Log;
			Log.Info("!!!! Application starting {0} ", Application.Version);
			return new PrismLoggerAdapter(Log);
		}

		protected virtual AppLogger CreateAppLogger()
		{
			return new AppLogger(PathProvider);
		}

		protected override void ConfigureContainer()
		{
			base.ConfigureContainer();

			Container.RegisterInstance(typeof(IPathProvider), PathProvider);
			// Registers whatever Log holds at this point, so CreateLogger must have run first or
			// null gets registered.
			Container.RegisterInstance(typeof(ILogger), Log);
			Container.Register<IDispatcherLogger, DispatcherLogger>(new PerContainerLifetime());
			Container.Register<IDispatcher, CiDispatcher>(new PerContainerLifetime());
		}

		protected override void InitializeShell()
		{
			Log.Trace("Start shell");
			base.InitializeShell();

			// Create the shell view and set it as the application´s root visual
			Shell = Container.GetInstance<IViewFactory>().CreateShell();
			// The cast fails at runtime unless the factory's shell implements IShellView.
			Container.RegisterInstance<IShellView>((IShellView)Shell);

			//  ShellView's reagion manager will be set as the Root Region manager as well
			RegionManager.SetRegionManager(Shell, Container.GetInstance<IRegionManager>());

			// Initializes region connections for already loaded modules
			RegionManager.UpdateRegions();

			// Run
			Application.MainWindow = (Window)Shell;

			Application.MainWindow.Show();
			Log.Trace("Shell displayed");
		}

		/// <summary>
		/// Null (the default) usually matches no theme name, and RegisterResources then uses the
		/// first available theme.
		/// </summary>
		protected virtual string GetTheme()
		{
			return null;
		}

		protected virtual string GetHockeyAppId()
		{
			return null;
		}

		protected override IModuleCatalog CreateModuleCatalog()
		{
			return Prism.Modularity.ModuleCatalog.CreateFromXaml(
				new Uri(ModuleCatalogUri, UriKind.Relative)
			);
		}

		protected void RaiseApplicationEvents()
		{
			// TryGetInstance yields null when no lifetime manager is registered, so startup events
			// are skipped.
			var lifetimeManager = Container.TryGetInstance<IApplicationLifetimeManager>();

			lifetimeManager?.Start();
		}

		protected override void RegisterResources()
		{
			Application.SetEnvironmentVariable();
			Application.Resources[LocalizationRegistryKey] = Container.GetInstance<ILocalizationRegistry>();
			ThemeRegistry = Container.GetInstance<IThemeRegistry>();
			// Unlike the indexer above, Add throws if the key already exists, so this method must
			// run only once per application.
			Application.Resources.Add(ThemeRegistryKey, ThemeRegistry);
			var themeName = GetTheme();
			// When no theme's name equals the mapped name, the first theme is used; First throws
			// if AllThemes is empty.
			ThemeRegistry.Initialize(
				ThemeRegistry.AllThemes.FirstOrDefault(
						e => e.ThemeName == ThemeNameMapper.Map(themeName))
				?? ThemeRegistry.AllThemes.First());
		}

		#endregion Protected methods

		private void WriteSystemInfo()
		{
			var logsDir = PathProvider.LogsFolderPath;
			// Adds the logs folder to the shared current EnvironmentInfo so the serialized XML
			// includes it.
			EnvironmentInfo.GetCurrent().Paths.Add(new NameValuePair("Logs Directory", logsDir));
			var info = XmlSerialaizerHelper.ToXml(EnvironmentInfo.GetCurrent()) + Environment.NewLine +
			           XmlSerialaizerHelper.ToXml(HardwareInfo.GetCurrent(Log));

			if (!Directory.Exists(logsDir))
			{
				Directory.CreateDirectory(logsDir);
			}
			// Overwrites the file on each start.
			File.WriteAllText(logsDir + @"\EnvironmentInfo.txt", info);
		}
	}
}
