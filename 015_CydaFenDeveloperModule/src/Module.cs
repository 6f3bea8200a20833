/*
 * Plugs the developer studio into a Prism shell that uses a LightInject container. When Prism
 * calls Initialize, the chart module's preload starts on a background thread, and then the
 * services, view models, views, property adapters and behaviors are registered in that order.
 * Registration only records mappings, so most objects are built later, when something first
 * resolves them. Registrations given a PerContainerLifetime yield one shared instance for the
 * container's life, while the rest produce a new instance per resolution. The shell's named
 * regions are bound to their views here, and the XML serializer type setup is a separate static
 * entry point.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using IxneDor;
using IxneDor.Business.Storage;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.SystemEnvironment;
using GALVENO.Services;
using GALVENO.Services.Interfaces;
using GALVENO.Services.Localization;
using GALVENO.Services.Logging;
using GALVENO.Services.Settings;
using GALVENO.Services.Storage;
using AlgoAnalyzer = SolnoTix.Charts.Services.CodeRepository.AlgoAnalyzer;
using Compiler = SolnoTix.Charts.Services.CodeRepository.Compiler;
using SolnoTix.Interfaces;
using GALVENO.UI.Docking;
using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;
using GALVENO.UI.Themes;
using GALVENO.UI.Workspaces;
using CydaFen.DeveloperModule.Business;
using CydaFen.DeveloperModule.Business.CodeRepository;
using CydaFen.DeveloperModule.Business.Compilation;
using CydaFen.DeveloperModule.Business.Data.SQLite;
using CydaFen.DeveloperModule.Business.Docking;
using CydaFen.DeveloperModule.Business.Execution;
using CydaFen.DeveloperModule.Business.Formatting;
using CydaFen.DeveloperModule.Business.Indicators;
using CydaFen.DeveloperModule.Business.PropertyRegistry;
using CydaFen.DeveloperModule.Business.QuoteStorage;
using CydaFen.DeveloperModule.Constants;
using CydaFen.DeveloperModule.Properties;
using CydaFen.DeveloperModule.ViewModels;
using CydaFen.DeveloperModule.ViewModels.Dialog;
using CydaFen.DeveloperModule.ViewModels.InstrumentChart;
using CydaFen.DeveloperModule.ViewModels.Properties;
using CydaFen.DeveloperModule.ViewModels.PropertyAdapters;
using CydaFen.DeveloperModule.Views;
using SolnoTix;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.Services.Indicators.Implementations;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.Services;
using SolnoTix.Services.AppCenter;
using SolnoTix.Services.Portfolio;
using SolnoTix.UI.Business;
using SolnoTix.UI.Business.Sound;
using SolnoTix.UI.Business.Themes;
using SolnoTix.UI.Business.Workspace;
using SolnoTix.UI.ViewModels.InstrumentChart.ContextMenu;
using LightInject;
using Prism.Modularity;
using Prism.Regions;

namespace CydaFen.DeveloperModule
{
    /// <summary>
    /// The class-coupling rule is suppressed here, since registering every studio type couples this
    /// class to all of them.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class Module : IModule
    {
        /// <summary>
        /// Container that every Register call writes into; RegisterViews also reads it back to
        /// resolve the docking area's view.
        /// </summary>
        private readonly IContainer _container;
        /// <summary>
        /// Prism registry that RegisterViews uses to bind views to the region names.
        /// </summary>
        private readonly IRegionViewRegistry _regionViewRegistry;

        /// <summary>
        /// Both dependencies are required: a null for either one throws ArgumentNullException with
        /// that parameter's name, so the failure shows at construction and not later inside
        /// Initialize.
        /// </summary>
        public Module(IContainer container, IRegionViewRegistry regionViewRegistry)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }
            if (regionViewRegistry == null)
            {
                throw new ArgumentNullException("regionViewRegistry");
            }

            _container = container;
            _regionViewRegistry = regionViewRegistry;
        }

        public void Initialize()
        {
            // Chart module initialization starts on a thread-pool thread through the delegate's
            // BeginInvoke. No callback is passed and EndInvoke is never called, so nothing waits
            // for it: the registrations below run at the same time, and Initialize can return
            // before the preload has finished.
            new Action(PreloadData).BeginInvoke(null, null);

            // Each of these calls only records mappings, so a service registered later can still
            // be a dependency of one registered earlier, as long as nothing resolves them before
            // Initialize ends.
            RegisterServices();
            RegisterViewModels();
            RegisterViews();
            RegisterAdapters();
            RegisterBehaviors();
        }

        /// <summary>
        /// This method is static and Initialize does not call it, so the serializer types are set
        /// up only when some caller invokes it. The first helper call passes the two configuration
        /// types. The second passes a longer list, from Guid, string, int and decimal up to the
        /// workspace, chart, editor-option and code package types.
        /// </summary>
        public static void InitXmlSerializer()
        {
            XmlSerialaizerHelper.Init(
                typeof(Config),
                typeof(EnvironmentInfo));

            XmlSerialaizerHelper.Init(new[]
            {
                typeof (Guid),
                typeof (string),
                typeof (int),
                typeof (decimal),
                typeof(PeriodType),
                typeof(WindowLayoutState),
                typeof (Workspace),
                typeof (ChartState),
                typeof (CodePackageViewModelState),
                typeof (ChartTemplate),
                typeof (TextEditorOptions),
                typeof (CodePackage),
                typeof (DataChartState),
                typeof (ChartObjectCollectionState)
            });
        }

        private void PreloadData()
        {
            // Runs on the background thread that Initialize starts, not on the caller's thread.
            SolnoTix.Charts.Module.Init();
        }

        private void RegisterBehaviors()
        {
            // Each behavior is registered under its type's full name, so the two IBehavior
            // registrations don't share a service name and can be resolved side by side. Each one
            // is a single shared instance.
            _container.Register<IBehavior, AppCenterDescriptionSetupBehavior>(typeof(AppCenterDescriptionSetupBehavior).FullName, new PerContainerLifetime());
            _container.Register<IBehavior, DataBindingLoggingBehavior>(typeof(DataBindingLoggingBehavior).FullName, new PerContainerLifetime());
        }

        private void RegisterAdapters()
        {
            // No lifetime is given, so each resolution creates a new adapter.
            _container.Register<DataSeriesPropertyAdapter>();
            _container.Register<InstrumentPropertyAdapter>();
        }

        private void RegisterViews()
        {
            // Views are registered by concrete type with no lifetime, so every container
            // resolution creates a new view.
            _container.Register<AlgorithmEditorView>();
            _container.Register<AlgorithmListView>();
            _container.Register<DataManagerView>();
            _container.Register<ErrorListView>();
            _container.Register<IndicatorEditorView>();
            _container.Register<MainMenuView>();
            _container.Register<OutputView>();
            _container.Register<StatusBarView>();
            _container.Register<ToolBarView>();
            _container.Register<TradingSystemEditorView>();
            _container.Register<TradingSystemListView>();

            // This overload takes one runtime argument. The view is the service, and the
            // IDialogViewModel passed at resolve time goes into its constructor, so each dialog is
            // built over the view model its caller supplies.
            _container.Register<IDialogViewModel, CreateAlgoDialogView>(
                (factory, value) => new CreateAlgoDialogView(value));

            _container.Register<IDialogViewModel, SelectDataSeriesView>(
                (factory, value) => new SelectDataSeriesView(value));

            // Prism creates these views when the regions with these names are populated. The names
            // are the RegionNames constants.
            _regionViewRegistry.RegisterViewWithRegion(RegionNames.MainMenuRegion, typeof(MainMenuView));
            _regionViewRegistry.RegisterViewWithRegion(RegionNames.ToolBarRegion, typeof(ToolBarView));
            _regionViewRegistry.RegisterViewWithRegion(RegionNames.StatusBarRegion, typeof(StatusBarView));

            // The docking area goes through a delegate, not a type, so the region shows the one
            // shared IDockingHost instance that other services also receive. The cast holds only
            // while IDockingHost stays mapped to StudioDockingAreaView; mapping it to any other
            // type would make this throw InvalidCastException.
            _regionViewRegistry.RegisterViewWithRegion(
                RegionNames.DockingAreaRegion,
                () => (StudioDockingAreaView)_container.GetInstance<IDockingHost>());
        }

        /// <summary>
        /// Same coupling suppression as on the class, because this method names most of the
        /// dependencies.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void RegisterServices()
        {
            // Algorithm Services.
            _container.Register<AlgoAnalyzer>();

            // The provider and both strategies have no lifetime, so every resolution of one of
            // them builds a new object.
            _container.Register<ICompileStrategyProvider, CompileStrategyProvider>();
            _container.Register<IIndicatorCompileStrategy, IndicatorCompileStrategy>();
            _container.Register<ITradingSystemCompileStrategy, TradingSystemCompileStrategy>();

            // Compiler service
            _container.Register<ICompiler, Compiler>();

            // Code package commands singleton.
            _container.Register<ICodePackageCommands, CodePackageCommands>(new PerContainerLifetime());

            // Localization service.
            GALVENO.Services.ContainerHelper.RegisterRunnableService<LocalizationService, ILocalizationService>(_container);

            // Localization registry: the common texts, as the terminal's registry reads them
            // (without its server lookups, which the studio has no connection for).
            _container.Register<IxneDor.Interfaces.Localization.ILocalizationRegistry>(
                factory => new LocalizationRegistry(
                    factory.GetInstance<Prism.Events.IEventAggregator>(),
                    factory.GetInstance<ILocalizationService>(),
                    new XmlLocalizationLoader(typeof(Module).Assembly, ".Localization.Localization.xml", typeof(GALVENO.Services.Localization.AutoGenerate.Localization))),
                new PerContainerLifetime());

            // Theme registry.
            _container.Register<IThemeRegistry, TradeThemeRegistry>(new PerContainerLifetime());

            // Storage services.
            _container.Register<IStorageService, StorageService>(new PerContainerLifetime());
            _container.Register<ITypeNamesXMLNormalize, TypeNamesXmlNormalize>(new PerContainerLifetime());

            // The workspace storage is built by a factory that hands it the assembly's resource
            // manager. With PerContainerLifetime, the factory runs on first resolution and its
            // result is reused after that.
            _container.Register<ISystemWorkspacesStorage>(factory => new SingleSystemWorkspacesStorage(Resources.ResourceManager), new PerContainerLifetime());

            // Charting services.
            _container.Register<IIndicatorCategorizer, IndicatorCategorizer>(new PerContainerLifetime());
            _container.Register<ITradingSystemCategorizer, TradingSystemCategorizer>(new PerContainerLifetime());

            _container.Register<IApplicationLifetimeManager, ApplicationLifetimeManager>(new PerContainerLifetime());

            // Register services.
            _container.Register<ITradingInfoUtilityService, TradingInfoUtilityService>();
            _container.Register<ITradingUtilityService, TradingUtilityService>();

            // Services: the code package repository's factory of a new package in a folder, registered
            // as the delegate itself (a Func<string, T> that LightInject makes looks a service up by name).
            _container.RegisterInstance<Func<string, ICodePackage>>(file => new CodePackage(file));

            // Docking services
            _container.Register<IPathBuilder, PathBuilder>();
            _container.Register<ISettingsService, SettingsService>();

            // Interaction service - framework dependent.
            IxneDor.Helpers.ContainerHelper.RegisterMultiple<SolnoTix.UI.Business.TraderInteractionService, SolnoTix.UI.Business.ITraderInteractionService, IInteractionService>(_container, new PerContainerLifetime());

            // Shared instance. The docking region delegate in RegisterViews casts this same
            // instance, so both this lifetime and this concrete type have to stay as they are.
            _container.Register<IDockingHost, StudioDockingAreaView>(new PerContainerLifetime());
            _container.Register<IViewFactory, ViewFactory>();

            _container.Register<IShellView, ShellView>(new PerContainerLifetime());

            // The IDockingService factory returns the IStudioDockingService instance, so both
            // interfaces resolve to one DockingService object and not two separate services.
            _container.Register<IStudioDockingService, DockingService>(new PerContainerLifetime());
            _container.Register<IDockingService>(f => f.GetInstance<IStudioDockingService>(), new PerContainerLifetime());

            // Business services.
            _container.Register<ITradeDataProvider, TradeDataProvider>();

            // Code package package repository.
            GALVENO.Services.ContainerHelper.RegisterRunnableService<CodePackagePackageRepository, ICodePackageRepository>(_container);

            // Compile services.
            _container.Register<ICompilerService, CompilerService>(new PerContainerLifetime());

            // File system and storage that the code repositories, compiler service and charts use.
            IxneDor.Helpers.ContainerHelper.RegisterMultiple<FileSystem, IFileSystem, IDirectoryManager>(_container, new PerContainerLifetime());
            // Object storage is transient, unlike the file system registered just above.
            _container.Register<IObjectStorage<CodePackage>, ObjectStorage<CodePackage>>();
            _container.Register<IPathBuilderFactory, PathBuilderFactory>(new PerContainerLifetime());
            _container.Register<SolnoTix.UI.Business.ChartTemplates.IChartTemplateService, SolnoTix.UI.Business.ChartTemplates.ChartTemplateService>(new PerContainerLifetime());
            _container.Register<IListItemFactory, SolnoTix.Charts.ContextMenus.ListItemFactory>(new PerContainerLifetime());

            // Register the context menu builder factory which is used to construct the chart context menu objects.
            _container.Register<IContextMenuBuilderFactory, ContextMenuBuilderFactory>();

            // Global setting properties registry services.
            IxneDor.Helpers.ContainerHelper.RegisterMultiple<StudioPropertyRegistry, IPropertyRegistry, ICommonPropertyRegistry, IChartPropertyRegistry>(
                _container,
                new PerContainerLifetime());

            _container.Register<ISoundService, SoundService>(new PerContainerLifetime());

            // Data formatter
            _container.Register<IDataFormatter, StudioDataFormatter>(new PerContainerLifetime());

            // App center services.
            _container.Register<IAppCenterClient, AppCenterClient>(new PerContainerLifetime());

            // Workspace service.
            GALVENO.Services.ContainerHelper.RegisterRunnableService<WorkspaceService, IWorkspaceService>(_container);

            // Register portfolio service.
            _container.Register<IPortfolioService, NullPortfolioService>();

            // Indicator services.
            _container.Register<Business.Indicators.IIndicatorManager, IndicatorManager>();
            _container.Register<Business.Indicators.ITradingSystemManager, TradingSystemManager>();

            // Registers an existing object. Config.Default is read once, at this point, and every
            // IColorProvider resolution returns that same object.
            _container.RegisterInstance<IColorProvider>(Config.Default);

            // Framework services the studio's classes and charts take, with the classes the
            // terminal registers them with; the chart's context menus come from the plain provider
            // over the studio's menu builder factory.
            _container.Register<IxneDor.Logging.IThreadPool, IxneDor.Logging.CiThreadPool>(new PerContainerLifetime());
            // The web client is transient; every other framework service in this block is a single
            // shared instance.
            _container.Register<IWebClient, WebClient>();
            _container.Register<IGridSettingService, GridSettingService>(new PerContainerLifetime());
            _container.Register<IxneDor.Interfaces.Localization.ITaskQueue, SolnoTix.Services.Tasks.TaskQueue>(new PerContainerLifetime());
            _container.Register<GALVENO.Services.SystemEnvironment.IEnvironmentService, GALVENO.Services.SystemEnvironment.EnvironmentService>(new PerContainerLifetime());
            _container.Register<GALVENO.Services.Time.ITimeService, GALVENO.Services.Time.TimeService>(new PerContainerLifetime());
            _container.Register<SolnoTix.Charts.ContextMenus.IContextMenuProvider, ContextMenuProvider>(new PerContainerLifetime());
            _container.Register<SolnoTix.UI.Business.Printing.IPrintingService, SolnoTix.UI.Business.Printing.PrintingService>(new PerContainerLifetime());
        }

        private void RegisterViewModels()
        {
            // View models have no lifetime, so each view that resolves one gets its own instance.
            _container.Register<PropertyViewModel>();
            _container.Register<GlobalSettingsPropertyViewModel>();

            _container.Register<DataSeriesPropertyAdapter>();
            _container.Register<InstrumentPropertyAdapter>();

            // Register ContextMenuBuilders
            _container.Register<DefaultContextMenuBuilderBase>();
            _container.Register<DrawingToolContextMenuBuilder>();
            _container.Register<IndicatorContextMenuBuilder>();
            _container.Register<TradingSystemContextMenuBuilder>();

            _container.Register<ActiveCodePackageViewModel>();
            _container.Register<ShellViewModel>();
            _container.Register<DataChartState>();
            _container.Register<ErrorListViewModel>();
            _container.Register<IndicatorEditorViewModel>();
            _container.Register<MainMenuViewModel>();
            _container.Register<OutputViewModel>();
            _container.Register<SelectDataSeriesViewModel>();
            // Asking for the concrete SelectDataSeriesViewModel or for its interface each creates
            // a separate instance, because neither registration has a lifetime.
            _container.Register<ISelectDataSeriesViewModel, SelectDataSeriesViewModel>();
            _container.Register<SeriesTreeViewModel>();
            _container.Register<StatusBarViewModel>();
            _container.Register<ToolBarViewModel>();
            _container.Register<TradingSystemEditorViewModel>();
            _container.Register<AlgoDeletionDisclaimerViewModel>();

            // The data chart's printing commands (ViewFactory asks for them).
            _container.Register<SolnoTix.UI.ViewModels.InstrumentChart.ChildModels.PrintingViewModel>();
        }
    }
}
