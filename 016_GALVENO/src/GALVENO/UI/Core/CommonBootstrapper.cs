/*
 * Runs the application's startup sequence: logger, instance check, module catalog, container
 * setup, service locator, region adapters and behaviors, modules, global error handlers, resources
 * and finally the shell. Each creation step is checked for null and throws
 * InvalidOperationException, so an override that returns null stops startup. Subclasses hook in
 * through the virtual CheckRunningInstances, RegisterResources, IsFatal, LogException,
 * ConfigureContainer and CreateContainer members. The default container configuration adds the
 * Prism region and module services only where nothing registered them first.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using IxneDor;
using IxneDor.Interfaces;
using GALVENO.Services.Core;
using GALVENO.UI.Interfaces;
using LightInject;
using Microsoft.Practices.ServiceLocation;
using ServiceLocator = Microsoft.Practices.ServiceLocation.ServiceLocator;
using Prism.Logging;
using Prism.Modularity;
using Prism.Regions;
using Prism.Regions.Behaviors;

namespace GALVENO.UI.Core
{
    [ExcludeFromCodeCoverage]
    public abstract class CommonBootstrapper : Bootstrapper
    {
        static CommonBootstrapper()
        {
            // Captured once, when the type is first initialized; nothing in this class sets it
            // again.
            StartDateTime = DateTime.Now;
        }

        public static DateTime StartDateTime { get; private set; }
        private bool _useDefaultConfiguration = true;

        protected CommonBootstrapper(IApplication application) : base(application)
		{ }

        public override void Run(bool runWithDefaultConfiguration)
        {
            // ConfigureContainer reads this later; false skips every registration after the module
            // types, including the service locator and the Prism services.
            _useDefaultConfiguration = runWithDefaultConfiguration;

            Logger = CreateLogger();
            if (Logger == null)
            {
                throw new InvalidOperationException("NullLoggerFacadeException");
            }

            Logger.Log("LoggerCreatedSuccessfully", Category.Debug, Priority.Low);

            // Runs after the logger exists but before any catalog or container work, so an
            // override can act on another running instance before modules are built.
            CheckRunningInstances();

            Logger.Log("CreatingModuleCatalog", Category.Debug, Priority.Low);
            ModuleCatalog = CreateModuleCatalog();
            if (ModuleCatalog == null)
            {
                throw new InvalidOperationException("NullModuleCatalogException");
            }

            Logger.Log("ConfiguringModuleCatalog", Category.Debug, Priority.Low);
            ConfigureModuleCatalog();

            Logger.Log("CreatingUnityContainer", Category.Debug, Priority.Low);
            Container = CreateContainer();
            if (Container == null)
            {
                throw new InvalidOperationException("NullUnityContainerException");
            }

            Logger.Log("ConfiguringUnityContainer", Category.Debug, Priority.Low);
            ConfigureContainer();

            Logger.Log("ConfiguringServiceLocatorSingleton", Category.Debug, Priority.Low);
            ConfigureServiceLocator();

            Logger.Log("ConfiguringRegionAdapters", Category.Debug, Priority.Low);
            ConfigureRegionAdapterMappings();

            Logger.Log("ConfiguringDefaultRegionBehaviors", Category.Debug, Priority.Low);
            ConfigureDefaultRegionBehaviors();

            Logger.Log("RegisteringFrameworkExceptionTypes", Category.Debug, Priority.Low);
            RegisterFrameworkExceptionTypes();

            // Modules are initialized only when some registration supplies IModuleManager; with
            // the default configuration, RegisterTypesIfMissing makes sure one exists.
            if (Container.AvailableServices.Any(x => x.ServiceType == typeof(IModuleManager)))
            {
                Logger.Log("InitializingModules", Category.Debug, Priority.Low);
                InitializeModules();
            }

            // The handlers are attached only after the container is set up, because
            // ShowErrorDialog resolves IInteractionService from it.
            InitializeErrorHandling();

            RegisterResources();

            Logger.Log("CreatingShell", Category.Debug, Priority.Low);
            Shell = CreateShell();
            // A null shell skips region manager setup and shell initialization, but the sequence
            // still completes.
            if (Shell != null)
            {
                Logger.Log("SettingTheRegionManager", Category.Debug, Priority.Low);
                RegionManager.SetRegionManager(Shell, Container.GetInstance<IRegionManager>());

                Logger.Log("UpdatingRegions", Category.Debug, Priority.Low);
                RegionManager.UpdateRegions();

                Logger.Log("InitializingShell", Category.Debug, Priority.Low);
                InitializeShell();
            }

            Logger.Log("BootstrapperSequenceCompleted", Category.Debug, Priority.Low);
        }

        protected virtual void RegisterResources()
        { }

        protected virtual void CheckRunningInstances()
        { }

		protected override void ConfigureServiceLocator()
        {
            // The lambda runs on each ServiceLocator.Current access and resolves IServiceLocator
            // from the container, so that service must be registered; the default configuration
            // adds one.
            ServiceLocator.SetLocatorProvider(() => Container.GetInstance<IServiceLocator>());
        }

        #region Error Handling
        private void InitializeErrorHandling()
        {
            Application.DispatcherUnhandledException += Current_DispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
        }

        private void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            try
            {
                var exception = e.Exception;


                LogException(exception);

                var result = ShowErrorDialog(exception);

                // A null dialog result counts as handled. Handled false leaves the exception
                // unhandled for WPF, and true keeps the application running.
                e.Handled = result ?? true;
            }
            catch (Exception ex)
            {
                // Failures inside the handler are written to the console, so the handler itself
                // throws nothing.
                Console.WriteLine(ex.ToString());
            }
        }

        private void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                // ExceptionObject need not be an Exception, and in that case null is passed on,
                // which LogException ignores. The dialog's result is not used here.
                var exception = e.ExceptionObject as Exception;

                LogException(exception);
                ShowErrorDialog(exception);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        private bool? ShowErrorDialog(Exception exception)
        {
            // A non-fatal exception returns true without showing a dialog, and the dispatcher
            // handler turns that into Handled.
            if (IsFatal(exception) == false)
            {
                return true;
            }

            var interactionService = Container.GetInstance<IInteractionService>();

            return interactionService.ShowErrorDialog(exception);
        }

        protected virtual void LogException(Exception exception)
        {
            // Null and TestException instances are not logged.
            if (exception == null || exception is TestException)
            {
                return;
            }

            if (IsFatal(exception))
            {
                Logger.Log("!!!! Fatal error" + exception?.ToString(), Category.Exception, Priority.High);
                return;
            }

            Logger.Log(exception.ToString(), Category.Warn, Priority.High);
        }

        /// <summary>
        /// By default every exception is fatal, so every one is logged under Category.Exception and
        /// goes to the error dialog unless a subclass narrows this.
        /// </summary>
        protected virtual bool IsFatal(Exception exception)
        {
            return true;
        }
        #endregion

        protected virtual void ConfigureContainer()
        {
            Logger.Log("AddingUnityBootstrapperExtensionToContainer", Category.Debug, Priority.Low);

            // The application, logger and catalog are registered as existing instances, so every
            // resolve returns those same objects.
            Container.RegisterInstance<IApplication>(Application);
            Container.RegisterInstance(Logger);
            Container.RegisterInstance(ModuleCatalog);

            foreach (var info in ModuleCatalog.Modules)
            {
                // Type.GetType needs an assembly-qualified name unless the type is in the calling
                // assembly or mscorlib.
                var type = Type.GetType(info.ModuleType);
                Container.Register(type);
            }

            if (_useDefaultConfiguration == false)
                return;

            // An IServiceLocator registered earlier is kept instead of adding the
            // LightInject-based one.
            if (Container.AvailableServices.All(x => x.ServiceType != typeof(IServiceLocator)))
                Container.RegisterInstance<IServiceLocator>(new LightInjectServiceLocator(Container));

            // Both interfaces resolve to this same container object.
            Container.Register<IContainer>(factory => Container, new NoDisposableLifetimeScope());
            Container.Register<IServiceFactory>(factory => Container, new NoDisposableLifetimeScope());
            Container.Register<SelectorRegionAdapter>();
            Container.Register<ItemsControlRegionAdapter>();
            Container.Register<ContentControlRegionAdapter>();

            RegisterBehaviors();
            RegisterTypesIfMissing();
        }

        private void RegisterTypesIfMissing()
        {
            RegisterTypeIfMissing(typeof(IModuleInitializer), typeof(ModuleInitializer), true);
            RegisterTypeIfMissing(typeof(IModuleManager), typeof(ModuleManager), true);
            RegisterTypeIfMissing(typeof(RegionAdapterMappings), typeof(RegionAdapterMappings), true);
            RegisterTypeIfMissing(typeof(IRegionManager), typeof(RegionManager), true);
            // One aggregator serves the current and the old-generation interface, so events published
            // through either reach the subscribers of both.
            if (Container.AvailableServices.All(x => x.ServiceType != typeof(Prism.Events.IEventAggregator)))
            {
                var eventAggregator = new Microsoft.Practices.Prism.Events.EventAggregator();
                Container.RegisterInstance<Prism.Events.IEventAggregator>(eventAggregator);
                Container.RegisterInstance<Microsoft.Practices.Prism.Events.IEventAggregator>(eventAggregator);
            }
            RegisterTypeIfMissing(typeof(IRegionViewRegistry), typeof(RegionViewRegistry), true);
            RegisterTypeIfMissing(typeof(IRegionBehaviorFactory), typeof(RegionBehaviorFactory), true);
            // The navigation journal, journal entry and navigation service are registered without
            // a lifetime, so each resolve creates a new object; the other types here are
            // per-container singletons.
            RegisterTypeIfMissing(typeof(IRegionNavigationJournalEntry), typeof(RegionNavigationJournalEntry), false);
            RegisterTypeIfMissing(typeof(IRegionNavigationJournal), typeof(RegionNavigationJournal), false);
            RegisterTypeIfMissing(typeof(IRegionNavigationService), typeof(RegionNavigationService), false);
            RegisterTypeIfMissing(typeof(IRegionNavigationContentLoader), typeof(RegionNavigationContentLoader), true);
        }

        private void RegisterBehaviors()
        {
            Container.Register<DelayedRegionCreationBehavior>();
            Container.Register<AutoPopulateRegionBehavior>();
            Container.Register<BindRegionContextToDependencyObjectBehavior>();
            Container.Register<RegionActiveAwareBehavior>();
            Container.Register<SyncRegionContextWithHostBehavior>();
            Container.Register<RegionManagerRegistrationBehavior>();
            Container.Register<RegionMemberLifetimeBehavior>();
            Container.Register<ClearChildViewsRegionBehavior>();
        }

        protected override void InitializeModules()
		{
			// Called only when IModuleManager is registered; running the manager loads and
			// initializes the catalog's modules.
			Container.GetInstance<IModuleManager>().Run();
        }

        #region Container configuration
        protected virtual IContainer CreateContainer()
        {
            var container = new IxneDor.Container();
            container.EnableAnnotatedPropertyInjection();
            container.EnableAnnotatedConstructorInjection();
            // The new selector wraps the selector already in place instead of replacing it
            // outright.
            container.ConstructorDependencySelector = new InjectTypeConstructorDependencySelector(container.ConstructorDependencySelector);
            return container;
        }

        protected void RegisterTypeIfMissing(Type fromType, Type toType, bool registerAsSingleton)
        {
            // An existing registration for fromType wins: toType is ignored and only a debug
            // message is logged.
            if (Container.AvailableServices.Any(x => x.ServiceType == fromType))
            {
                Logger.Log(string.Format(System.Globalization.CultureInfo.CurrentCulture, "Mapping already registered"), Category.Debug, Priority.Low);
                return;
            }

            // PerContainerLifetime gives one shared instance per container; without it, each
            // resolve creates a new instance.
            if (registerAsSingleton)
                Container.Register(fromType, toType, new PerContainerLifetime());
            else
                Container.Register(fromType, toType);
        }
        #endregion
    }
}
