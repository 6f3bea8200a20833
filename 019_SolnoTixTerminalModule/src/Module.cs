/*
 * Configures the terminal module at start-up by filling the shared dependency-injection container
 * with services, view models, views, commands, message builders and diagnostics, then wiring
 * region views and analytics. Initialize drives a fixed sequence: most steps only add
 * registrations, while PreloadData, the debug check, RegisterRegions and ConfigureServices resolve
 * instances, so each resolving step needs its services registered by an earlier step.
 * Registrations without a lifetime are transient; PerContainerLifetime gives one shared instance
 * per container. Parameterized registrations build a view or model around a value passed at
 * resolve time. InitXmlSerializer is a separate static entry point that prepares XML serializers
 * for saved state and message arrays and does not touch the container.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Windows.Threading;
using System.Xml.Serialization;
using GALVENO.UI.Services;
using GoogleAnalytics.Services.Requests;
using IxneDor.Business.Storage;
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.SystemEnvironment;
using GALVENO.Services;
using GALVENO.Services.Branding;
using GALVENO.Services.Interfaces;
using GALVENO.Services.Logging;
using GALVENO.Services.Storage;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using GALVENO.UI.Docking;
using GALVENO.UI.Interfaces;
using GALVENO.UI.Themes;
using GALVENO.UI.Workspaces;
using SolnoTix.Charts;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ContextMenus;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services;
using SolnoTix.Charts.Services.ChartHistory;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.Controls;
using SolnoTix.Services;
using SolnoTix.Services.Analytics;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Info;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Notifications.Messages;
using SolnoTix.Services.Notifications.Messages.Builders;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Performance.Filters;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Quotes;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.SessionManagement;
using SolnoTix.Services.Streaming.Adapters;
using SolnoTix.Services.Tasks;
using SolnoTix.TerminalModule.Behaviors;
using SolnoTix.TerminalModule.Business;
using SolnoTix.TerminalModule.Business.Algo;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.Business.Analytics;
using SolnoTix.TerminalModule.Business.Analytics.Converters;
using SolnoTix.TerminalModule.Business.ClientMessages;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Execution;
using SolnoTix.TerminalModule.Business.Formatting;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.Business.Localization;
using SolnoTix.TerminalModule.Business.Notifications;
using SolnoTix.TerminalModule.Business.Notifications.Messages;
using SolnoTix.TerminalModule.Business.Notifications.Messages.Builders;
using SolnoTix.TerminalModule.Business.Queues.Requests;
using SolnoTix.TerminalModule.Business.Services;
using SolnoTix.TerminalModule.Business.Services.Clients;
using ClientMessage = SolnoTix.TerminalModule.Business.ClientMessages.ClientMessage;
using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode;
using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Diagnostics;
using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Interception;
using SolnoTix.TerminalModule.Business.Services.GoogleAnalytics;
using SolnoTix.TerminalModule.Business.Services.SessionManagement;
using SolnoTix.TerminalModule.Business.Sound;
using SolnoTix.TerminalModule.Business.Storage;
using SolnoTix.TerminalModule.Business.Storage.EnvironmentMigration;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.Business.Storage.Settings;
using SolnoTix.TerminalModule.Business.Workspaces;
using SolnoTix.TerminalModule.Constants;
using SolnoTix.TerminalModule.Services;
using SolnoTix.TerminalModule.Services.CommandLine;
using SolnoTix.TerminalModule.Themes;
using SolnoTix.TerminalModule.ViewModels;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest;
using SolnoTix.TerminalModule.ViewModels.Dialogs.GettingStarted;
using SolnoTix.TerminalModule.ViewModels.Dialogs.Positions;
using SolnoTix.TerminalModule.ViewModels.Dialogs.Trading;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using SolnoTix.TerminalModule.ViewModels.InstrumentChart;
using SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu;
using SolnoTix.TerminalModule.ViewModels.Lists;
using SolnoTix.TerminalModule.ViewModels.Lists.Activity;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.Strategies;
using SolnoTix.TerminalModule.ViewModels.Lists.Orders;
using SolnoTix.TerminalModule.ViewModels.Lists.Research;
using SolnoTix.TerminalModule.ViewModels.Lists.SearchForMarket;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders;
using SolnoTix.TerminalModule.ViewModels.Properties;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.ChartAdapters;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.PropertyItems;
using SolnoTix.TerminalModule.ViewModels.Properties.Helpers;
using SolnoTix.TerminalModule.ViewModels.Properties.ViewModels;
using SolnoTix.TerminalModule.ViewModels.TradingAccountSelector;
using SolnoTix.TerminalModule.Views;
using SolnoTix.TerminalModule.Views.Dialogs;
using SolnoTix.TerminalModule.Views.Dialogs.BackTest;
using SolnoTix.TerminalModule.Views.Dialogs.GettingStarted;
using SolnoTix.TerminalModule.Views.Docking;
using SolnoTix.TerminalModule.Views.OrderCreation;
using SolnoTix.UI;
using SolnoTix.UI.Business;
using SolnoTix.UI.Business.BarData;
using SolnoTix.UI.Business.Sound;
using SolnoTix.UI.ViewModels;
using SolnoTix.UI.ViewModels.Dialogs;
using SolnoTix.UI.ViewModels.InstrumentChart;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Channels;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Fibonacci;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Gann;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Lines;
using SolnoTix.UI.Views.Dialogs;
using ChasingReturns.Services;
using GoogleAnalytics.Services;
using GoogleAnalytics.Services.Converters;
using LightInject;
using LightInject.Interception;
using Prism.Events;
using Prism.Regions;
using Calleria.Services;
using GoogleAnalyticsClient = GoogleAnalytics.Services.GoogleAnalyticsClient;

namespace SolnoTix.TerminalModule
{
    /// <summary>
    /// Module entry point built on the base module class, which supplies Container; the region
    /// registry passed in is read only by RegisterRegions.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class Module : SolnoTix.Services.Module
    {
        /// <summary>
        /// Service name for the second IPathBuilder registration. Resolving IPathBuilder without a
        /// name returns the user path builder, so a caller that wants the global builder must pass
        /// this name.
        /// </summary>
        internal const string GlobalPathBuilder = "GlobalPathBuilder";

        /// <summary>
        /// Prism region registry kept from construction and used only once Initialize reaches
        /// RegisterRegions.
        /// </summary>
        private readonly IRegionViewRegistry _registry;

        /// <summary>
        /// Hands the container to the base class, which exposes it as Container to every method
        /// here.
        /// </summary>
        public Module(IContainer container, IRegionViewRegistry registry) : base(container)
        {
            _registry = registry;
        }

        /// <summary>
        /// Order matters here. PreloadData resolves the two categorizers registered by
        /// RegisterServices, the debug check needs ILoggerService from RegisterServices,
        /// RegisterRegions needs IViewFactory and IDockingHost, and ConfigureServices needs
        /// IPerformanceService. If a resolving step moves ahead of the registration it depends on,
        /// the container cannot resolve that service and throws.
        /// </summary>
        public override void Initialize()
        {
            // Called before anything else, so the base class's setup comes before every
            // registration and resolve below.
            base.Initialize();

            // Sets the static ObjectSerializer.Current, so the replacement applies to every later
            // caller in the process, not only this module. It is set before any service is
            // registered or resolved.
            ObjectSerializer.Current = new SolnoTix.TerminalModule.Business.DebugObjectSerializer();

            // None of these five methods resolves a service; they only add registrations, and
            // their lambdas run later, when something is requested.
            RegisterServices();
            RegisterViewModels();
            RegisterStrategies();
            RegisterCommands();
            RegisterViews();
            RegisterInstances();
            // First step that resolves instead of registering; it depends on RegisterServices
            // having already run.
            PreloadData();
            RegisterDiagnosticMode();
            RegisterMessages();
            RegisterBehaviors();

            // Interception is turned on only when the logger service returns a logger named Debug.
            // That service is a per-container singleton registered in RegisterServices. A null
            // result leaves every service unwrapped.
            if (Container.GetInstance<ILoggerService>().GetLogger("Debug") != null)
            {
                EnableInterception();
            }


            RegisterRegions();

            // Last step. It resolves and configures services, so every registration above must
            // already be in place.
            ConfigureServices();
        }

        /// <summary>
        /// Static and independent of Initialize: it needs no container. Each Init call receives one
        /// group of types, and the message array gets its own XmlSerializer built with extra types.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public static void InitXmlSerializer()
        {
            // Pairs the assembly-qualified name string of a State type in the search-for-market
            // namespace with SearchForMarketState, which also appears in the second Init group
            // below.
            TypeHelper.Register("SolnoTix.TerminalModule.ViewModels.Lists.SearchForMarket.State, SolnoTix.TerminalModule", typeof(SearchForMarketState));

            // Configuration and environment types are passed as their own group, separate from the
            // saved-state types that follow.
            XmlSerialaizerHelper.Init(new[]
            {
                typeof(Config),
                typeof(EnvironmentInfo),
                typeof(SerializableDictionary<int, string>)
            });

            // Saved state, settings, enums and primitive types that are read and written as XML.
            // This method prepares nothing for a type that is missing from these groups.
            XmlSerialaizerHelper.Init(new[]
            {
                typeof(ProxyViewModel),
                typeof(LookupCache),
                typeof(GridState),
                typeof(SearchForMarketState),
                typeof(UI.Business.Workspace.ChartState),
                typeof(WatchlistState),
                typeof(WindowLayoutState),
                typeof(ChartTemplate),
                typeof(Calleria.Services.NewsServiceReference.Filter),
                typeof(TerminalMarketPropertyInfo),
                typeof(Workspace),
                typeof(DesktopWorkspacesSettings),
                typeof(UI.ViewModels.Properties.Helpers.MarketPropertyInfo),
                typeof(SoundPropertyModel),
                typeof(ListState),
                typeof(LoginSettings),
                typeof(AlgoInfo[]),
                typeof(ChartHistoryItem[]),
                typeof(EmptyState),
                typeof(SelectItemViewModelState),
                typeof(NewsListViewModelState),
                typeof(SerializableHashtable),
                typeof(OpenPositionsState),
                typeof(TradeHistoryState),
                typeof(SerializableDictionary<MarketUnderlyingType, decimal[]>),
                typeof(MainMenuViewMode),
                typeof(SystemLookupType),
                typeof(MarketUnderlyingType),
                typeof(ColumnState),
                typeof(ChartObjectCollectionState),
                typeof(decimal[]),
                typeof(decimal),
                typeof(List<string>),
                typeof(Guid),
                typeof(string),
                typeof(int),
                typeof(Alert[]),
                typeof(RibbonSettings),
                typeof(HardwareInfo),
                typeof(DataInspectionState),
                typeof(NameStringValuePair[]),
                typeof(LookupMap)
            });

            // Each nesting level of the lookup dictionaries gets its own call: first the
            // three-level form, then the two-level form, then the dictionary of LookupMap.
            XmlSerialaizerHelper.Init(new[] { typeof(SerializableDictionary<int, SerializableDictionary<SystemLookupType, SerializableDictionary<int, string>>>) });
            XmlSerialaizerHelper.Init(new[] { typeof(SerializableDictionary<SystemLookupType, SerializableDictionary<int, string>>) });
            XmlSerialaizerHelper.Init(new[] { typeof(SerializableDictionary<int, LookupMap>) });

            // Message[] gets a dedicated serializer because the array can hold elements of many
            // concrete message types.
            var messagesType = typeof(Message[]);
            // Extra types for that serializer. XmlSerializer can write or read an element only
            // when its runtime type is the declared element type or one of these types. A new
            // message type stored in a Message[] must be added here, or serializing it throws
            // InvalidOperationException.
            var messageTypes = new[]
            {
                typeof(TradeMessage),
                typeof(OpenMessage),
                typeof(CloseMessage),
                typeof(NewOrderMessage),
                typeof(CloseTradeMessage),
                typeof(UpdateTradeMessage),
                typeof(NewTradeMessage),
                typeof(DeleteOrderMessage),
                typeof(QuoteExpiredMessage),
                typeof(OrderReasonsMessage),
                typeof(AlertMessage),
                typeof(ChartAlertMessage),
                typeof(AlgorithmMessage),
                typeof(QuoteRejectedMessage),
                typeof(TickAlertMessage),
                typeof(RedCardMessage),
                typeof(TradingSystemAlertMessage),
                typeof(ErrorDTO),
                typeof(ErrorMessage),
                typeof(UpdateOrderMessage),
                typeof(NewMasterTradeMessage),
                typeof(NewManagedTradeMessage),
                typeof(CloseMasterTradeMessage),
                typeof(CloseManagedTradeMessage),
                typeof(UpdateMasterTradeMessage),
                typeof(UpdateManagedTradeMessage),
                typeof(CancelMasterTradeMessage),
                typeof(CancelManagedTradeMessage)
            };

            // Registers the prebuilt serializer for Message[] directly instead of through Init, so
            // the extra-type list above decides which message arrays round-trip.
            XmlSerialaizerHelper.AddSerializer(messagesType, new XmlSerializer(messagesType, messageTypes));
        }

        /// <summary>
        /// Sets which performance counters pass through, then registers the analytics converters.
        /// IPerformanceService is per container, so the filter chosen here stays on the one
        /// instance every consumer shares.
        /// </summary>
        private void ConfigureServices()
        {
            var performaceCounter = Container.GetInstance<IPerformanceService>();
            IPerformanceCounterFilter filter;

            // Debug mode, read from the shared configuration object, selects a filter that keeps
            // all counters; otherwise the analytics filter is used.
            if (Config.Default.IsDebugMode)
                filter = new AllCountersFilter();
            else
                filter = new Business.Services.GoogleAnalytics.GoogleAnalyticsFilter();

            performaceCounter.SetFilter(filter);

            // Runs after the filter is set; the analytics provider is resolved from the container
            // at that point.
            ConfigureGoogleAnalicsProvider();
        }

        /// <summary>
        /// Maps analytics event types to the converter that handles them. Each RegisterConverter
        /// call takes one converter instance followed by every event type it serves.
        /// </summary>
        private void ConfigureGoogleAnalicsProvider()
        {
            var googleAnalyticsProvider = Container.GetInstance<IGoogleAnalyticsProvider>();

            // A single generic event converter serves fifteen event types: the base EventAnalytics
            // and fourteen others. An event type that appears in no call here has no converter on
            // the provider.
            googleAnalyticsProvider.RegisterConverter(new EventAnalyticsConverter<EventAnalytics>(),
                typeof (EventAnalytics),
                typeof (MenuModeAnalytics),
                typeof (DesktopWorkspacesAnalytics),
                typeof (TradingPlatformAnalytics),
                typeof (ResearchMenuAnalytics),
                typeof (ReportsMenuAnalytics),
                typeof (NewsOpenAnalytics),
                typeof (NewsStoryReadAnalytics),
                typeof (DealTicketOpenAnalytics),
                typeof (AddToWatchlistAnalytics),
                typeof (RemoveFromWatchlistAnalytics),
                typeof (MarketAnalysisAnalytics),
                typeof (AutochartistAnalytics),
                typeof (RecogniaAnalytics),
                typeof (ZeroFundsAnalytics));

            // Chart print, save-as-image, opened and customized events share one chart converter
            // instance.
            googleAnalyticsProvider.RegisterConverter(new ChartAnalyticsConverter(),
                typeof (UI.ViewModels.InstrumentChart.PrintChartAnalytics),
                typeof (UI.ViewModels.InstrumentChart.SaveAsImageChartAnalytics),
                typeof (UI.ViewModels.InstrumentChart.ChartOpenedAnalytics),
                typeof (UI.ViewModels.InstrumentChart.ChartCustomizedAnalytics));

            // Alert events and, further down, log-on events each have a converter of their own.
            googleAnalyticsProvider.RegisterConverter(new AlertAnalyticsConverter(),
                typeof (AlertAnalytics));

            // Trade and order submissions both go through the same deal-ticket converter instance.
            googleAnalyticsProvider.RegisterConverter(new DealTicketSubmittedAnalyticsConverter(),
                typeof (TradeSubmittedAnalytics), typeof (OrderSubmittedAnalytics));

            googleAnalyticsProvider.RegisterConverter(new LogOnAnalyticsConverter(),
                typeof (LogOnAnalytics));
        }

        /// <summary>
        /// Prism invokes each delegate when the named region needs its view, so the views are
        /// created then, not here.
        /// </summary>
        private void RegisterRegions()
        {
            // The factory is resolved once, now, and captured by the delegates below. The cast to
            // the concrete ViewFactory works only while IViewFactory stays registered to
            // Views.Docking.ViewFactory; another implementation would make this line throw
            // InvalidCastException.
            var viewFactory = (Views.Docking.ViewFactory)Container.GetInstance<IViewFactory>();

            // Account bar, status bar, main menu, toolbar and taskbar icon views all come from the
            // captured view factory.
            _registry.RegisterViewWithRegion(RegionNames.AccountBarRegion, () => viewFactory.GetAccountBarView());
            _registry.RegisterViewWithRegion(RegionNames.StatusBarRegion, () => viewFactory.GetStatusBarView());
            _registry.RegisterViewWithRegion(RegionNames.MainMenuRegion, () => viewFactory.GetMainMenuView());
            _registry.RegisterViewWithRegion(RegionNames.ToolBarRegion, () => viewFactory.GetToolBarView());
            // The docking area is resolved from the container inside the delegate instead of
            // through the view factory. Its per-container registration means every call returns
            // the same TerminalDockingAreaView.
            _registry.RegisterViewWithRegion(RegionNames.DockingAreaRegion, () => Container.GetInstance<IDockingHost>());
            _registry.RegisterViewWithRegion(RegionNames.TaskbarIconRegion, () => viewFactory.GetTaskbarIconView());
        }

        /// <summary>
        /// Registers the debug logger and a single interceptor, then asks the container to wrap
        /// every registration accepted by IsNeedToLog in a proxy that routes calls through that
        /// interceptor.
        /// </summary>
        private void EnableInterception()
        {
            Container.Register<IDebugLogger, DebugLogger>();

            Container.Register<IInterceptor, DebuggerInterceptor>(new PerContainerLifetime());

            // The factory argument resolves IInterceptor. Because that registration is per
            // container, every proxy shares one DebuggerInterceptor.
            Container.Intercept(IsNeedToLog, sf => sf.GetInstance<IInterceptor>());
        }

        /// <summary>
        /// Selects the registrations to intercept, and all four tests must pass: the implementing
        /// type is known, the service type differs from it, the implementation lives in one of
        /// ServicesAssemblies, and its name does not end in Logger. A self-registration such as
        /// Register&lt;MainMenuView&gt;() fails the second test, and DebugLogger fails the last.
        /// Factory-delegate registrations such as IDockingService carry no implementing type and
        /// fail the first.
        /// </summary>
        private static bool IsNeedToLog(ServiceRegistration s)
        {
            return s.ImplementingType != null &&
                s.ServiceType != s.ImplementingType &&
                ServicesAssemblies.Contains(s.ImplementingType.Assembly) &&
                (s.ImplementingType.Name.EndsWith("Logger") == false);
        }

        /// <summary>
        /// Only implementations from the assemblies that declare these two types qualify for
        /// interception.
        /// </summary>
        private readonly static System.Reflection.Assembly[] ServicesAssemblies = new[]
        {
            typeof(ErrorDTO).Assembly,
            typeof(ILightStreamerQueueFacade).Assembly
        };


        /// <summary>
        /// Registers the message visitors and one builder per message kind.
        /// </summary>
        private void RegisterMessages()
        {
            // One TerminalMessageVisitor is given for both visitor interfaces as the unnamed
            // registration. The named Title registrations sit beside it, so a caller gets a title
            // visitor only by asking for the name Title.
            Container.RegisterMultiple<TerminalMessageVisitor, IMessageVisitor, ITerminalMessageVisitor>(new PerContainerLifetime());
            Container.Register<IMessageVisitor, TitleVisitor>("Title", new PerContainerLifetime());
            // RegisterViewModels resolves ITerminalMessageVisitor with this exact name when it
            // builds NotificationViewModel, so renaming it breaks that lookup.
            Container.Register<ITerminalMessageVisitor, TerminalTitleVisitor>("Title", new PerContainerLifetime());

            // The builders are transient, so each consumer gets its own instance.
            Container.Register<ICloseMessageBuilder, CloseMessageBuilder>();
            Container.Register<IManagedTradeMessageBuilder, ManagedTradeMessageBuilder>();
            Container.Register<IMasterTradeMessageBuilder, MasterTradeMessageBuilder>();
            Container.Register<IOpenMessageBuilder, OpenMessageBuilder>();
            Container.Register<IKnockoutMessageBuilder, KnockoutMessageBuilder>();
            Container.Register<IRedCardMessageBuilder, RedCardMessageBuilder>();
            Container.Register<IChartAlertMessageBuilder, ChartAlertMessageBuilder>();
            Container.Register<ITickAlertMessageBuilder, TickAlertMessageBuilder>();
        }


        /// <summary>
        /// The diagnostics commands and service are shared per container. The individual
        /// diagnostics are transient and registered by their concrete type.
        /// </summary>
        private void RegisterDiagnosticMode()
        {
            Container.Register<IDiagnosticCommands, DiagnosticCommands>(new PerContainerLifetime());
            Container.Register<IDiagnosticsService, DiagnosticsService>(new PerContainerLifetime());
            Container.Register<InternalLoggingDiagnostics>();
            Container.Register<WcfDiagnostics>();
            Container.Register<ActiveWindowControlTreeDiagnostics>();
            Container.Register<PerformanceCountersDiagnostics>();
            Container.Register<DispatcherDiagnostics>();
            // DispatcherDiagnostics is registered both by its own type and behind
            // IDispatcherDiagnostics. These are separate transient registrations, so the two
            // routes return different instances.
            Container.Register<IDispatcherDiagnostics, DispatcherDiagnostics>();
            Container.Register<EnvironmentBackupsDiagnostics>();
            Container.Register<ApplicationLevelLoggingDiagnostics>();
            Container.Register<ClientLevelLoggingDiagnostics>();
            // The string source factory is registered along with the diagnostics, as a transient
            // service.
            Container.Register<IStringSourceFactory, StringSourceFactory>();
        }

        /// <summary>
        /// Resolves the two categorizers only for the work their construction does. Both are per
        /// container, so the instances made here are the ones later consumers receive.
        /// </summary>
        private void PreloadData()
        {
            Container.GetInstance<IIndicatorCategorizer>();
            Container.GetInstance<ITradingSystemCategorizer>();

            // Runs the charts module's static Init after the categorizers exist.
            SolnoTix.Charts.Module.Init();
        }

        /// <summary>
        /// ITerminalWorkspaceService is named only on the last line here. It is the service that
        /// IWorkspaceService's factory in RegisterServices resolves when IWorkspaceService is first
        /// requested.
        /// </summary>
        private void RegisterInstances()
        {
            // These helper extensions take the implementation type first and, where one is given,
            // the service interface second.
            Container.RegisterRunnable<PriceEventFrequencyLimiter>();
            Container.RegisterRunnableService<PortfolioService, IPortfolioService>();

            Container.RegisterRunnableService<AlertService, IAlertService>();
            Container.RegisterRunnable<NotificationsSoundPlayer>();
            Container.RegisterRunnableService<QuotesCache, IQuotesCache>();

            Container.RegisterRunnable<SolnoTix.Services.KnockoutRunner.KnockoutMinDistanceRunner>();
            Container.RegisterRunnableService<DataSeriesService, IDataSeriesService>();

            Container.RegisterRunnableService<TerminalWorkspaceService, ITerminalWorkspaceService>();
        }

        /// <summary>
        /// Plain Register calls make a view resolvable by its own type. Register with two type
        /// arguments and a lambda makes a parameterized registration: the first type is the
        /// argument and the second is the view, so the view is built around the value the caller
        /// passes.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void RegisterViews()
        {
            /// Register Many

            Container.Register<MoreENG>(new PerContainerLifetime());
            // Localized menu views, one instance each per container.
            Container.Register<MoreJPN>(new PerContainerLifetime());
            Container.Register<MoreCHS>(new PerContainerLifetime());

            // Each of these views is built from the IDialogViewModel value passed at resolve time;
            // most of these lambdas ignore the factory argument.
            Container.Register<IDialogViewModel, GenerateFakePricesView>((factory, value) => new GenerateFakePricesView(value));
            Container.Register<IDialogViewModel, DiagnosticsSettingsView>((factory, value) => new DiagnosticsSettingsView(value));
            Container.Register<AccountBarView>();
            Container.Register<MainMenuView>();
            Container.Register<StatusBarView>();
            Container.Register<ToolBarView>();
            Container.Register<INotificationsView, NotificationsView>();

            // The login view model is registered here among the views, as a transient concrete
            // type.
            Container.Register<TerminalLoginViewModel>();

            // Parameterized registration: the interaction service passes the order form's dialog
            // model and gets a new OrderFormView built around it. The service key is the view type,
            // not the view-model type.
            Container.Register<IDialogViewModel, OrderFormView>((factory, value) => new OrderFormView(value));

            // These views are registered by concrete type only and resolved transiently.
            Container.Register<QuoteConfirmationView>();
            Container.Register<ClosePositionView>();

            Container.Register<SubmitFeedbackView>();
            Container.Register<ConfirmationView>();
            Container.Register<AlertDialogView>();

            /// Register 1 -> 1

            Container.Register<BackTestViewModel, BackTestView>((factory, value) => new BackTestView(value));
            // With a typed argument the caller must pass that exact view-model type, unlike the
            // IDialogViewModel registrations, which accept any dialog model.
            Container.Register<OneClickOrderDisclaimerViewModel, OneClickOrderDisclaimerView>((factory, value) => new OneClickOrderDisclaimerView(value));
            Container.Register<SpoofKvpViewModel, SpoofKvpView>((factory, value) => new SpoofKvpView(value));

            Container.Register<IDialogViewModel, TriggeredAlertView>((factory, value) => new TriggeredAlertView(value));

            Container.Register<IDialogViewModel, AddToWatchlistsView>((factory, value) => new AddToWatchlistsView(value));
            Container.Register<IDialogViewModel, AlgoConfirmationView>((factory, value) => new AlgoConfirmationView(value));
            Container.Register<IDialogViewModel, ChangeIndicatorOrderTriggerValueView>((factory, value) => new ChangeIndicatorOrderTriggerValueView(value));
            Container.Register<IDialogViewModel, ChangePasswordView >((factory, value) => new ChangePasswordView(value));

            // ConfirmLogOffView takes the typed ConfirmLogOffViewModel, which RegisterViewModels
            // registers as a transient concrete type.
            Container.Register<ConfirmLogOffViewModel, ConfirmLogOffView>((factory, value) => new ConfirmLogOffView(value));
            Container.Register<IDialogViewModel, ClientMessagesListView>((factory, value) => new ClientMessagesListView(value));
            Container.Register<IDialogViewModel, ConnectionReportView>((factory, value) => new ConnectionReportView(value));
            Container.Register<IDialogViewModel, CreateWatchlistView>((factory, value) => new CreateWatchlistView(value));
            Container.Register<IDialogViewModel, ExportEnvironmentView>((factory, value) => new ExportEnvironmentView(value));
            Container.Register<IDialogViewModel, ImportEnvironmentView>((factory, value) => new ImportEnvironmentView(value));
            Container.Register<IDialogViewModel, IndicatorOrderView>((factory, value) => new IndicatorOrderView(value));
            Container.Register<IDialogViewModel, PassiveLoginView>((factory, value) => new PassiveLoginView(value));
            Container.Register<IDialogViewModel, ActivityDetailsView>((factory, value) => new ActivityDetailsView(value));
            Container.Register<IDialogViewModel, WorkspaceNameView>((factory, value) => new WorkspaceNameView(value));

            Container.Register<IDialogViewModel, NewsViewer>((factory, value) => new NewsViewer(value));

            // Casts the dialog model to ImageEditorViewModel, so passing any other
            // IDialogViewModel throws InvalidCastException. The file system comes from the
            // container and is per container, so it is shared.
            Container.Register<IDialogViewModel, ImageEditorView>((factory, value) => new ImageEditorView((ImageEditorViewModel)value, factory.GetInstance<IFileSystem>()));

            // The profile editor follows the typed pattern; its view model is registered
            // transiently in RegisterViewModels.
            Container.Register<ProfileEditorViewModel, ProfileEditorView>((factory, value) => new ProfileEditorView(value));

            // Same cast rule as above: only a DiagnosticsSendEmailFormViewModel may be passed.
            Container.Register<IDialogViewModel, DiagnosticsSendEmailFormView>((factory, value) => new DiagnosticsSendEmailFormView((DiagnosticsSendEmailFormViewModel)value));

            Container.Register<IDialogViewModel, GettingStartedView>((factory, value) => new GettingStartedView(value));
            Container.Register<IDialogViewModel, Views.Lists.EconomicCalendarFullListView>((factory, value) => new Views.Lists.EconomicCalendarFullListView(value));
            Container.Register<IDialogViewModel, TwoFactorAuthenticationView>((factory, value) => new TwoFactorAuthenticationView(value));

            // Last typed registration, pairing the disclaimer view model with its view.
            Container.Register<ChasingReturnsDisclaimerViewModel, ChasingReturnsDisclaimerView>((factory, value) => new ChasingReturnsDisclaimerView(value));
        }

        /// <summary>
        /// Registers the module's core services. Lines with PerContainerLifetime give one shared
        /// instance per container; lines without a lifetime are transient. Several interfaces use
        /// factory delegates, so they return the instance of another registration instead of a new
        /// object.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void RegisterServices()
        {
            Container.Register<IDealerActionTracker, DealerActionTracker>();
            Container.Register<ITerminalLocalizationRegistry, TerminalLocalizationRegistry>(new PerContainerLifetime());
            Container.Register<IPredefinedUserPathBuilder, PredefinedUserPathBuilder>();
            // Shared logger service. Initialize later asks it for the Debug logger to decide
            // whether to turn on interception.
            Container.Register<ILoggerService, LoggerService>(new PerContainerLifetime());
            Container.Register<IBackTestDataSource, ViewModels.Dialogs.BackTest.BackTestDataSource>();
            Container.Register<IBackTestDataExporter, BackTestDataExporter>();
            Container.Register<ITagFilterBuilder, TagFilterBuilder>();

            // Seven streaming adapters share the DataAdapter service type and differ only by name,
            // so a caller picks one by passing its name string.
            Container.Register<DataAdapter, PriceAlertStreamerAdapter>("PriceAlertStreamerAdapter");
            Container.Register<DataAdapter, QuoteStreamerAdapter>("QuoteStreamerAdapter");
            Container.Register<DataAdapter, OrderStreamerAdapter>("OrderStreamerAdapter");
            Container.Register<DataAdapter, TradeMarginStreamerAdapter>("TradeMarginStreamerAdapter");
            Container.Register<DataAdapter, TradingAccountMarginStreamerAdapter>("TradingAccountMarginStreamerAdapter");
            Container.Register<DataAdapter, ClientAccountMarginStreamerAdapter>("ClientAccountMarginStreamerAdapter");
            Container.Register<DataAdapter, DmaOrderStreamerAdapter>("DmaOrderStreamerAdapter");

            // The analytics logger, request factory, facade and client are one instance each per
            // container.
            Container.Register<IGoogleAnalyticsLogger, GoogleAnalyticsLogger>(new PerContainerLifetime());
            Container.Register<IRequestFactory, RequestFactory>(new PerContainerLifetime());
            Container.Register<IGoogleAnalyticsFacade, GoogleAnalyticsFacade>(new PerContainerLifetime());
            Container.RegisterRunnable<GoogleAnalyticsTracker>();

            Container.Register<IGoogleAnalyticsClient, GoogleAnalyticsClient>(new PerContainerLifetime());

            Container.RegisterRunnableService<GoogleAnalyticsConfiguration, IGoogleAnalyticsConfiguration>();
            Container.RegisterRunnableService<GoogleAnalyticsProvider, IGoogleAnalyticsProvider>();
            Container.RegisterMultiple<TerminalUrlService, IRunnable, IUrlService>(new PerContainerLifetime());

            // The price storage and the price provider are both per container, so all consumers
            // share the same pair.
            Container.Register<IPriceStorage, PriceStorage>(new PerContainerLifetime());
            Container.Register<IPriceProvider, PriceProvider>(new PerContainerLifetime());

            Container.Register<ITradingInfoUtilityService, TradingInfoUtilityService>();
            Container.Register<ITradingUtilityService, TerminalTradingUtilityService>();

            // ConfigureServices sets the counter filter on this instance, which every consumer
            // shares because of the per-container lifetime.
            Container.Register<IPerformanceService, PerformanceService>(new PerContainerLifetime());
            
            Container.Register<IStorageService, StorageService>();

            Container.Register<ITypeNamesXMLNormalize, TypeNamesXmlNormalize>(new PerContainerLifetime());
            Container.Register<IObjectFactory, ObjectFactory>(new PerContainerLifetime());

            // Session manager and trading service are one instance per container, so every
            // consumer shares their state; the session manager serves both its interfaces.
            Container.RegisterMultiple<Business.Services.SessionManagement.TerminalSessionManager, SolnoTix.Services.Interfaces.ISessionManager, SolnoTix.Services.ISessionManager>(new PerContainerLifetime());
            Container.Register<ITradingService, TradingService>(new PerContainerLifetime());

            Container.Register<IAttachedOrdersFactory, AttachedOrdersFactory>(new PerContainerLifetime());

            Container.Register<ITradingSystemInfoProvider, TradingSystemInfoProvider>(new PerContainerLifetime());
            Container.Register<IIndicatorInfoProvider, IndicatorInfoProvider>(new PerContainerLifetime());
            Container.Register<IIndicatorCategorizer, TerminalIndicatorCategorizer>(new PerContainerLifetime());
            Container.Register<ITradingSystemCategorizer, TerminalTradingSystemCategorizer>(new PerContainerLifetime());

            // One TerminalInteractionService type is given for both interaction interfaces. The
            // ClientMessage and BannerMessage factories below resolve IInteractionService.
            Container.RegisterMultiple<TerminalInteractionService, ITraderInteractionService, IInteractionService>(new PerContainerLifetime());
            Container.Register<IAlertCommands, AlertCommands>(new PerContainerLifetime());

            Container.Register<IDataFormatter, SettingsAwareDataFormatter>(new PerContainerLifetime());

            Container.Register<IMigrationService, MigrationService>();

            // The instrument service goes through the runnable helper, while the cache is
            // transient, so each consumer of IInstrumentCache gets its own cache object.
            Container.RegisterRunnableService<InstrumentService, IInstrumentService>();
            Container.Register<IInstrumentCache, InstrumentCache>();

            Container.Register<IPendingOrdersFactory, PendingOrdersFactory>(new PerContainerLifetime());

            Container.Register<ISystemWorkspacesStorage, SystemWorkspacesStorage>(new PerContainerLifetime());

            Container.Register<IResourceProvider, ResourceProvider>(new PerContainerLifetime());
            // There are two IPathBuilder registrations: the unnamed one is the user path builder,
            // and the global one is registered under the GlobalPathBuilder name.
            Container.Register<IPathBuilder, SolnoTix.Services.Storage.PathBuilder.UserPathBuilder>(new PerContainerLifetime());
            Container.Register<IPathBuilder, GALVENO.Services.Storage.PathBuilder>(Module.GlobalPathBuilder, new PerContainerLifetime());

            Container.Register<IDockingHost, TerminalDockingAreaView>(new PerContainerLifetime());
            Container.Register<ITerminalDockingService, TerminalDockingService>(new PerContainerLifetime());
            // IDockingService is not a separate object. Its per-container factory returns the
            // per-container ITerminalDockingService, so both interfaces give the same
            // TerminalDockingService.
            Container.Register<IDockingService>(factory => factory.GetInstance<ITerminalDockingService>(), new PerContainerLifetime());
            // RegisterRegions casts IViewFactory back to this concrete type, so this registration
            // must stay Views.Docking.ViewFactory.
            Container.Register<IViewFactory, Views.Docking.ViewFactory>(new PerContainerLifetime());

            Container.Register<IClientAccountPathBuilder, ClientAccountPathBuilder>();
            Container.Register<IClientAccountStorageService, ClientAccountStorageService>();

            Container.Register<ITradingCalculationsService, TradingCalculationsService>();

            // One PropertyRegistry type is given for three registry interfaces.
            Container.RegisterMultiple<PropertyRegistry, ICommonPropertyRegistry, IPropertyRegistry, IChartPropertyRegistry>(new PerContainerLifetime());

            Container.Register<ICommandLineService, CommandLineService>(new PerContainerLifetime());

            Container.Register<ISoundService, TerminalSoundService>(new PerContainerLifetime());

            // The login flow manager is shared per container; SaveClientPreferenceRequest is
            // transient.
            Container.Register<ILoginFlowManager, LoginFlowManager>(new PerContainerLifetime());
            Container.Register<SaveClientPreferenceRequest>();

            // Builds a ClientMessage around the DTO passed at resolve time. Its four collaborators
            // are resolved from the factory each time a message is built.
            Container.Register<ClientMessageDTO, ClientMessage>((factory, dto) => new ClientMessage(dto,
                                                                                                     factory.GetInstance<ISession>(),
                                                                                                     factory.GetInstance<IInteractionService>(),
                                                                                                     factory.GetInstance<ITradingApiService>(),
                                                                                                     factory.GetInstance<IEventAggregator>()));
            // Banners follow the same pattern, with the DTO first and the event aggregator,
            // interaction service and session after it.
            Container.Register<BannerDTO, BannerMessage>((factory, dto) => new BannerMessage(dto, factory.GetInstance<IEventAggregator>(), factory.GetInstance<IInteractionService>(), factory.GetInstance<ISession>()));
            Container.Register<PiiMessage>();
            Container.Register<ZeroFundsMessage>();
            Container.Register<DemoAccountMessage>();
            // The message types above are transient, while the service that handles client
            // messages is one instance per container.
            Container.Register<IClientMessagesService, ClientMessagesService>(new PerContainerLifetime());

            Container.Register<IApplicationLifetimeManager, ApplicationLifetimeManager>(new PerContainerLifetime());
            Container.Register<IThemeRegistry, TerminalThemeRegistry>(new PerContainerLifetime());

            // for backup envvironment
            Container.Register<LogArchivingTask>();
            Container.Register<EmailSendingTask>();
            Container.Register<Dispatcher>();
            Container.Register<BackupEnvironmetRequest>();
            Container.Register<WaitTask>();
            Container.Register<BackupEnvironmetRequest>();

            Container.Register<IVersionValidator, VersionValidator>();
            // The version validator's own services: the brand's common folders and its download dialog.
            Container.Register<CommonPathBuilder>(new PerContainerLifetime());
            Container.Register<DownloadFileViewModel>();
            Container.Register<IAssemblyValidator, AssemblyValidator>();

            // The demo-account and PII message providers are per container, unlike the message
            // types they relate to above.
            Container.Register<IDemoAccountMessageProvider, DemoAccountMessageProvider>(new PerContainerLifetime());
            Container.Register<IPiiMessageProvider, PiiMessageProvider>(new PerContainerLifetime());

            // Notification tracker and auto-save runner are added through the runnable helper.
            // MessageService is given for both IMessageService and IRunnable.
            Container.RegisterRunnable<NotificationTracker>();
            Container.RegisterRunnable<AutoSaveRunner>();
            Container.RegisterMultiple<MessageService, IMessageService, IRunnable>(new PerContainerLifetime());
            Container.Register<ITerminalSettingsService, TerminalSettingsService>();
            // ITerminalSettingsService itself is transient, but ISettingsService is a
            // per-container factory over it. The first ISettingsService request creates one
            // settings service and keeps it, while each direct ITerminalSettingsService request
            // creates another.
            Container.Register<ISettingsService>(factory => factory.GetInstance<ITerminalSettingsService>(), new PerContainerLifetime());
            // Resolves ITerminalWorkspaceService, which is registered later, in RegisterInstances.
            // The factory runs only when IWorkspaceService is first requested, so the order of
            // those two steps does not stop it, and the result is then kept for the container.
            Container.Register<IWorkspaceService>(factory => Container.GetInstance<ITerminalWorkspaceService>(), new PerContainerLifetime());

            // Registered by concrete type with its own per-container lifetime. RegisterCommands
            // registers IOrderCommands and IViewCommands separately for the same classes, so a
            // request for OrderCommands and one for IOrderCommands return different instances.
            Container.Register(typeof(OrderCommands), new PerContainerLifetime());
            Container.Register(typeof(ViewCommands), new PerContainerLifetime());

            Container.Register<IChangeClientAccountFlowManager, ChangeClientAccountFlowManager>(new PerContainerLifetime());
            Container.Register<IOrderViewModelFactory, OrderViewModelFactory>(new PerContainerLifetime());

            // Each request gets a new PerformanceStopwatch, because the registration is transient.
            Container.Register<IStopwatch, PerformanceStopwatch>();

            // The trading account selectors are transient concrete registrations, including the
            // base class.
            Container.Register<G2TradingAccountSelector>();
            Container.Register<TradingAccountSelectorBase>();
            Container.Register<OfflineTradingAccountSelector>();


            // The context menu provider and its view-model factory are shared per container.
            Container.Register<IContextMenuProvider, TerminalContextMenuProvider>(new PerContainerLifetime());
            Container.Register<IContextMenuViewModelFactory, ContextMenuViewModelFactory>(new PerContainerLifetime());

            Container.Register<PerformanceDialogViewModelAspect>();

            // The shared configuration object itself serves as the color provider, so every
            // request returns that same object.
            Container.RegisterInstance<IColorProvider>(Config.Default);

            // The returns API client is transient, so each consumer gets its own.
            Container.Register<IChasingReturnsApiClient, ChasingReturnsApiClient>();

            // Framework services the terminal's classes take and no other module registers.
            Container.Register<IFileSystem, FileSystem>(new PerContainerLifetime());
            Container.Register<IPathBuilderFactory, PathBuilderFactory>(new PerContainerLifetime());
            Container.Register<GALVENO.Services.Core.IConfigFile, GALVENO.Services.Core.ConfigFile>(new PerContainerLifetime());
            Container.Register<GALVENO.Services.SystemEnvironment.IEnvironmentService, GALVENO.Services.SystemEnvironment.EnvironmentService>(new PerContainerLifetime());
            Container.Register<IGridSettingService, GridSettingService>(new PerContainerLifetime());
            Container.Register<IPackageFactory, PackageFactory>(new PerContainerLifetime());
            Container.Register<UI.Business.ChartTemplates.IChartTemplateService, UI.Business.ChartTemplates.ChartTemplateService>(new PerContainerLifetime());
            Container.Register<IListItemFactory, ListItemFactory>(new PerContainerLifetime());
            Container.Register<IBarSeriesTrackerLogger, BarSeriesTrackerLogger>(new PerContainerLifetime());
            Container.Register<ISoundPlayer, SoundPlayer>(new PerContainerLifetime());
            // Transient: every caller gets its own client and its own timer.
            Container.Register<IWebClient, WebClient>();
            Container.Register<GALVENO.Services.Time.IDispatcherTimer, GALVENO.Services.Time.CiDispatcherTimer>();
            Container.Register<GALVENO.Services.Time.ITimeService, GALVENO.Services.Time.TimeService>(new PerContainerLifetime());
            Container.Register<ISecurityService, SecurityService>(new PerContainerLifetime());
            Container.Register<IxneDor.Logging.IThreadPool, IxneDor.Logging.CiThreadPool>(new PerContainerLifetime());

            // Services and factories the terminal's view models take and nothing else registers.
            Container.RegisterMultiple<TerminalAppInfoProvider, IAppInfoProvider, IBrandedAppInfoProvider>(new PerContainerLifetime());
            Container.Register<ITerminalViewModelFactory, Business.Servers.DefaultModelFactory>(new PerContainerLifetime());
            Container.Register<IPositionManipulator, PositionManipulator>(new PerContainerLifetime());
            Container.Register<IOrderFormService, OrderFormService>(new PerContainerLifetime());
            Container.Register<ISelectableTextblockFactory, SelectableTextblockFactory>(new PerContainerLifetime());
            Container.Register<UI.Business.Printing.IPrintingService, UI.Business.Printing.PrintingService>(new PerContainerLifetime());
            Container.Register<SolnoTix.Controls.GridView.IGridExporter, SolnoTix.Controls.GridView.GridExporter>();
        }

        /// <summary>
        /// Behaviors are added through the RegisterBehavior helper, after services, commands and
        /// views have been registered.
        /// </summary>
        private void RegisterBehaviors()
        {
            Container.RegisterBehavior<WorkspaceChangedBehavior>();
            Container.RegisterBehavior<SetDefaultChartMarketBehavior>();
            Container.RegisterBehavior<LinkedModeBehavior>();

            Container.RegisterBehavior<DispatcherTrackerBehavior>();
        }

        /// <summary>
        /// The command sets are shared per container, and TerminalAccountCommands is given for both
        /// account command interfaces.
        /// </summary>
        private void RegisterCommands()
        {
            Container.Register<IOrderCommands, OrderCommands>(new PerContainerLifetime());
            Container.Register<IInstrumentCommands, InstrumentCommands>(new PerContainerLifetime());
            Container.Register<IViewCommands, ViewCommands>(new PerContainerLifetime());
            Container.RegisterMultiple<TerminalAccountCommands, ITerminalAccountCommands, IAccountCommands>(new PerContainerLifetime());
        }

        /// <summary>
        /// Row strategies for the open-positions list, all registered as transient concrete types.
        /// </summary>
        private void RegisterStrategies()
        {
            Container.Register<MasterTradeRowStrategy>();
            Container.Register<ManagedTradeRowStrategy>();
            Container.Register<AmalgamateRowStrategy>();
            Container.Register<ManagedTradeRowStrategy>();
            Container.Register<RowStrategy>();
        }

        /// <summary>
        /// Registers view models, almost all transient, so each request gets a new one.
        /// IClientPreferenceSettings is the exception and is shared per container.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void RegisterViewModels()
        {
            Container.Register<TradingSystemAlertMessageViewModel>();
            Container.Register<QuantityViewModel>();
            Container.Register<KnockoutLevelViewModel>();
            Container.Register<AutoCompleteViewModel>();

            Container.Register<SimulatedTradesViewModel>();
            Container.Register<ResultsPresentationViewModel>();
            // The equity-curve and settings models are reached through interfaces, and the
            // back-test model by its own type.
            Container.Register<IEquityCurveViewModel, EquityCurveViewModel>();
            Container.Register<ISettingsModel, SettingsModel>();
            Container.Register<BackTestViewModel>();

            Container.Register<IDetailsViewModel, DetailsViewModel>();
            Container.Register<GettingStartedViewModel>();
            
            Container.Register<GenerateFakePricesViewModel>();
           
            Container.Register<ConfirmLogOffViewModel>();

            Container.Register<TriggeredAlertViewModel>();
            Container.Register<DiagnosticsSettingsViewModel>();
            Container.Register<DiagnosticsSendEmailFormViewModel>();
            Container.Register<MiscellaneousPropertyViewModel>();
            Container.Register<PropertyViewModel>();
            Container.Register<TradingSystemAlertsActivityPropertyViewModel>();
            Container.Register<NewsPropertyViewModel>();
            Container.Register<AlertDialogViewModel>();
            Container.Register<AccountDetailsPropertyViewModel>();
            Container.Register<AllGridPropertyViewModel>();
            Container.Register<AdvisorAccountDetailsPropertyViewModel>();
            Container.Register<OpenPositionsPropertyViewModel>();
            Container.Register<PendingOrdersPropertyViewModel>();
            Container.Register<TradingActivityPropertyViewModel>();
            Container.Register<ClosedPositionsPropertyViewModel>();
            Container.Register<ClosedOrdersPropertyViewModel>();
            Container.Register<AlertsActivityPropertyViewModel>();
            // The only per-container registration in this method, so every consumer shares one
            // preference settings object.
            Container.Register<IClientPreferenceSettings, ClientPreferenceSettings>(new PerContainerLifetime());
            Container.Register<PriceAlertsPropertyViewModel>();
            Container.Register<GlobalSettingsPropertyViewModel>();
            Container.Register<WatchlistPropertyViewModel>();
            Container.Register<SearchForMarketPropertyViewModel>();
            Container.Register<PriceReportPropertyViewModel>();

            Container.Register<ShellViewModel>();
            Container.Register<MainMenuViewModel>();

            // Builds a NotificationViewModel from the list passed at resolve time, plus the
            // visitor named Title from RegisterMessages. That visitor is per container, so all
            // notifications share it.
            Container.Register<IList<NotificationViewModel>, NotificationViewModel>((factory, value) =>
                                                                                    new NotificationViewModel(value, Container.GetInstance<ITerminalMessageVisitor>("Title")));

            Container.Register<AddToWatchlistsViewModel>();
            Container.Register<SubmitFeedbackViewModel>();
            Container.Register<AccountBarViewModel>();
            Container.Register<StatusBarViewModel>();
            Container.Register<ToolBarViewModel>();
            Container.Register<TaskbarIconViewModel>();
            Container.Register<NotificationListViewModel>();

            Container.Register<ChangePasswordViewModel>();

            Container.Register<CancelOrderViewModel>();
            Container.Register<CloseAllPositionsViewModel>();
            Container.Register<ReversePositionViewModel>();
            Container.Register<ReverseMarketPositionsViewModel>();
            Container.Register<ClosePositionsViewModel>();
            Container.Register<ClosePositionViewModel>();
            Container.Register<CancelAllOrdersViewModel>();
            Container.Register<CloseMarketPositionsViewModel>();

            Container.Register<OrderFormViewModel>();
            Container.Register<QuoteConfirmationViewModel>();

            Container.Register<IndicatorOrderDisclaimerViewModel>();
            Container.Register<IndicatorOrderViewModel>();

            Container.Register<IndicatorQuickListViewModel>();
            Container.Register<TradingSystemsQuickListViewModel>();
            Container.Register<TradingSystemDisclaimerViewModel>();


            Container.Register<ActivityDetailsViewModel>();
            Container.Register<ActivityMessageViewModel>();

            Container.Register<CreateWatchlistViewModel>();
            Container.Register<WorkspaceNameViewModel>();

            Container.Register<ExportEnvironmentViewModel>();
            Container.Register<CreateWatchlistViewModelBase>();
            Container.Register<OneClickOrderDisclaimerViewModel>();
            Container.Register<ProfileEditorViewModel>();
            Container.Register<AlgoConfirmationViewModel>();

            Container.Register<ClientMessagesListViewModel>();
            Container.Register<ConnectionReportViewModel>();

            Container.Register<SpoofKvpViewModel>();

            Container.Register<ImportEnvironmentViewModel>();

            Container.Register<PassiveLoginViewModel>();
            Container.Register<SessionSpecifiedLoginViewModel>();
            Container.Register<TwoFactorAuthenticationViewModel>();
            
            // Property adapters for global settings, chart properties, chart balloons and each
            // drawing tool, all transient.
            Container.Register<GlobalSettingsPropertyAdapterViewModel>();
            Container.Register<ChartPropertiesAdapterViewModel>();
            Container.Register<AttachedOrderBalloonAdapterViewModel>();
            Container.Register<IndicatorOrderBalloonAdapterViewModel>();
            Container.Register<PositionBalloonAdapterViewModel>();
            Container.Register<AmalgamatePositionBalloonAdapterViewModel>();
            Container.Register<PriceAlertBalloonAdapterViewModel>();
            Container.Register<StopLimitOrderBalloonAdapterViewModel>();
            Container.Register<SymbolPropertyAdapterViewModel>();
            Container.Register<HorizontalLinePropertyAdapterViewModel>();
            Container.Register<VerticalLinePropertyAdapterViewModel>();
            Container.Register<FreeHandPropertyAdapterViewModel>();
            Container.Register<TrendLinePropertyAdapterViewModel>();
            Container.Register<TrendLineByAnglePropertyAdapterViewModel>();
            Container.Register<RegressionLinePropertyAdapterViewModel>();
            Container.Register<GannLinePropertyAdapterViewModel>();
            Container.Register<FibonacciRetracementPropertyAdapterViewModel>();
            Container.Register<FibonacciFanPropertyAdapterViewModel>();
            Container.Register<FibonacciTimeExtensionPropertyAdapterViewModel>();
            Container.Register<FibonacciArcPropertyAdapterViewModel>();
            Container.Register<FibonacciChannelPropertyAdapterViewModel>();
            Container.Register<FibonacciExpansionPropertyAdapterViewModel>();
            Container.Register<StandardDeviationChannelPropertyAdapterViewModel>();
            Container.Register<StandardErrorChannelPropertyAdapterViewModel>();
            Container.Register<RaffRegressionChannelPropertyAdapterViewModel>();
            Container.Register<EquidistantChannelPropertyAdapterViewModel>();
            Container.Register<AndrewsPitchforkPropertyAdapterViewModel>();
            Container.Register<CommentPropertyAdapterViewModel>();
            Container.Register<ComplexGannObjectPropertyAdapterViewModel>();
            Container.Register<ChartShapePropertyAdapterViewModel>();

            Container.Register<NewsViewerModel>();
            Container.Register<EconomicCalendarListViewModel>();
            Container.Register<EconomicCalendarFullViewModel>();
            Container.Register<ImageEditorViewModel>();

            // List adapters, paired by name with the property view models registered above, all
            // transient.
            Container.Register<AllGridPropertyAdapterViewModel>();
            Container.Register<AccountDetailsPropertyAdapterViewModel>();
            Container.Register<AdvisorAccountDetailsPropertyAdapterViewModel>();
            Container.Register<AlertsActivityPropertyAdapterViewModel>();

            Container.Register<ClosedOrdersPropertyAdapterViewModel>();
            Container.Register<ClosedPositionsPropertyAdapterViewModel>();
            Container.Register<EconomicCalendarFullAdapterViewModel>();
            Container.Register<NewsPropertyAdapterViewModel>();
            Container.Register<OpenPositionsPropertyAdapterViewModel>();

            Container.Register<PendingOrdersPropertyAdapterViewModel>();
            Container.Register<PriceAlertsPropertyAdapterViewModel>();
            Container.Register<PriceReportPropertyAdapterViewModel>();
            Container.Register<SearchForMarketPropertyAdapterViewModel>();
            Container.Register<TradingActivityPropertyAdapterViewModel>();

            Container.Register<TradingSystemAlertsActivityPropertyAdapterViewModel>();
            Container.Register<WatchlistPropertyAdapterViewModel>();

            // The remaining property item and dialog models are transient like the rest.
            Container.Register<TradingModePropertyItem>();
            Container.Register<CloseChartConfirmationViewModel>();

            Container.Register<ChasingReturnsDisclaimerViewModel>();
        }
    }
}
