/*
 * Starts the branded trading shell by overriding base bootstrapper hooks that share state through
 * fields. The command line is parsed when the logger is created, then registered in the container
 * and read again by the single-instance check. Those are the only places the fields get set, so
 * CreateAppLogger must run before ConfigureContainer and CheckRunningInstances, and the
 * first-instance check must run before InitializeShell closes the splash. Run lets the base
 * bootstrapper run first and then may stop early for a silent update or an invalid command line.
 * Otherwise it initializes the shell, validates assemblies and opens the login dialog that matches
 * the launch type.
 */
namespace SolnoTix.Shell
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Windows;

    using IxneDor.Helpers;
    using IxneDor.Interfaces;
    using GALVENO.Services.Logging;
    using GALVENO.Services.Storage;
    using GALVENO.UI.Core;
    using GALVENO.UI.Helpers;
    using GALVENO.UI.Interfaces;
    using GALVENO.UI.ViewModels;
    using GALVENO.UI.ViewModels.Dialogs;
    using SolnoTix.Controls;
    using SolnoTix.Services;
    using SolnoTix.Services.Interfaces;
    using SolnoTix.Services.Markets;
    using SolnoTix.Services.Streaming.Adapters;
    using SolnoTix.TerminalModule.Business.Storage.EnvironmentMigration;
    using SolnoTix.TerminalModule.Business.Localization;
    using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
    using SolnoTix.TerminalModule.Services;
    using SolnoTix.TerminalModule.Services.CommandLine;
    using SolnoTix.TerminalModule.ViewModels.Dialogs;
    using SolnoTix.TerminalModule.Views.Dialogs;
    using SolnoTix.UI.Business;
    using SolnoTix.UI.Core;
    using SolnoTix.UI.ViewModels.Dialogs;
    using SolnoTix.UI.Views.Dialogs;

    using LightInject;

    /// <summary>
    /// Branded Bootstrapper.
    /// Inherit single instance of <see cref="BrandedBootstrapper"/> from your application.
    /// As example, see the code in the application.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Bootstrapper : BrandedBootstrapper
    {
        /// <summary>
        /// The {0} placeholder is filled with the brand name before the text is shown in the
        /// message box.
        /// </summary>
        private const string SecondInstanceLaunchedMessage = "Instance of the {0} is already running.";
        private const string InformationTitle = "Information";

        /// <summary>
        /// This file is looked up next to the entry assembly and copied into the logs folder under
        /// a timestamped name.
        /// </summary>
        private const string InstallerLogFileName = "install.log";

        /// <summary>
        /// Created and shown only when this process is the first instance; InitializeShell closes
        /// it.
        /// </summary>
        private Splasher _splasher;

        /// <summary>
        /// Keeps the single-instance object referenced after CheckRunningInstances has created it.
        /// </summary>
        private ApplicationSingleton _singleton;

        /// <summary>
        /// Set only in CreateAppLogger; it holds the parsed command line that later hooks read.
        /// </summary>
        private CommandLineParameters _parameters;

        /// <summary>
        /// Gets the in-xaml module catalog uri.
        /// </summary>
        /// <value>
        /// The in-xaml module catalog uri.
        /// </value>
        protected override string ModuleCatalogUri
        {
            get
            {
                // The resource path is built from the assembly's simple name, in the WPF pack form
                // "/Name;component/ModuleCatalog.xaml".
                return string.Format(@"/{0};component/ModuleCatalog.xaml", this.GetType().Assembly.GetName().Name);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Bootstrapper"/> class.
        /// </summary>
        /// <param name="application">Application.</param>
        /// <param name="pathProvider">Path provider.</param>
        public Bootstrapper(IApplication application, IPathProvider pathProvider)
            : base(application, pathProvider)
        {
        }

        /// <summary>
        /// Configures the containes.<br/>
        /// Calls builder.ContainerBuilder.Initialize and RegisterTypes.
        /// </summary>
        protected override void ConfigureContainer()
        {
            // Registering the parsed parameters makes them resolvable from the container; they are
            // null if CreateAppLogger has not run yet.
            base.ConfigureContainer();

            this.Container.RegisterInstance(this._parameters);
        }

        /// <summary>
        /// Creates the application logger.
        /// </summary>
        /// <returns><see cref="AppLogger"/> object.</returns>
        protected override AppLogger CreateAppLogger()
        {
            // The command line is parsed here, before the logger exists, because both the debug
            // flag and the logger depend on it.
            this._parameters = CommandLineParameters.Create(null);
            this.Configuration.IsDebugMode = this._parameters.IsDebug;
            return new TerminalAppLogger(this.PathProvider, this._parameters);
        }

        /// <summary>
        /// Initializes the shell.<br/>
        /// This code is executed after the shell window instance is created.<br/>
        /// It is safe to use Application.Current.MainWindow here.
        /// </summary>
        protected override void InitializeShell()
        {
            base.InitializeShell();

            // The splash stays up through the base shell initialization and is closed only after
            // it.
            this._splasher.Close();
        }

        /// <summary>
        /// Gets the theme.
        /// </summary>
        /// <returns>Theme name</returns>
        protected override string GetTheme()
        {
            // When no skin has been saved, LoadData yields null and the base default theme is
            // used.
            return this.Container.GetInstance<ISettingsService>().LoadData<string>(SettingsDataType.Skin) ?? base.GetTheme();
        }

        /// <summary>
        /// Registers the resources.
        /// </summary>
        protected override void RegisterResources()
        {
            // The indexer adds or replaces the localization entry, whereas ResourceDictionary.Add
            // throws if a "Properties" key already exists.
            this.Application.Resources["TerminalLocalization"] = this.Container.GetInstance<ITerminalLocalizationRegistry>();
            this.Application.Resources.Add("Properties", this.Container.GetInstance<IPropertyRegistry>());

            base.RegisterResources();
        }

        /// <summary>
        /// Runs the application.
        /// </summary>
        /// <param name="runWithDefaultConfiguration">if set to true [run with default configuration].</param>
        public override void Run(bool runWithDefaultConfiguration)
        {
            base.Run(runWithDefaultConfiguration);

            // A true result from SilentUpdate ends Run before any shell or login work is done.
            var versionValidator = this.Container.GetInstance<IVersionValidator>();
            if (versionValidator.SilentUpdate())
            {
                return;
            }

            // True means the command line was invalid and shutdown has already been requested.
            if (CheckParameters())
            {
                return;
            }

            this.InitializeShell();
            this.RaiseApplicationEvents();

            // Assemblies are validated after the shell and application events are up but before
            // the user can log in.
            this.Container.GetInstance<IAssemblyValidator>().Validate();

            this.ShowLoginDialog();
        }

        /// <summary>
        /// Checks the running instances.
        /// </summary>
        /// <exception cref="CI.UI.Core.SecondInstanceException">Instance of the {0} is already running.</exception>
        protected override void CheckRunningInstances()
        {
            base.CheckRunningInstances();

            string appInstanceName = Config.Default.Brand;
            bool restartIsPending = this._parameters.RestartIsPending;

            // The mutex name includes the brand, so each brand allows its own single running
            // instance; the pending-restart flag is passed through to the singleton.
            this._singleton = new ApplicationSingleton("FenvaRexTraderMutex" + Config.Default.Brand, restartIsPending);
            if (this._singleton.IsFirstInstance)
            {
                this._splasher = new Splasher(this.Application.Version, this.Application.VersionLabelColor);
                this._splasher.Show();

                // Copying the installer log and importing a scheduled migration package happen
                // only in the first instance.
                this.CopyInstallationLog();

                MigrationServiceExtensions.ImportScheduledPackageIfNeeded(appInstanceName);
            }
            else
            {
                // A second instance tells the user, then throws to abort its own startup.
                MessageBox.Show(string.Format(SecondInstanceLaunchedMessage, appInstanceName), InformationTitle, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                throw new SecondInstanceException(SecondInstanceLaunchedMessage);
            }
        }

        private void CopyInstallationLog()
        {
            // GetDirectoryName returns null for a root path, and in that case nothing is copied.
            var folderPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            if (folderPath == null)
            {
                return;
            }

            string src = Path.Combine(folderPath, InstallerLogFileName);
            if (!File.Exists(src))
            {
                return;
            }

            var timestamp = File.GetLastWriteTime(src);
            var path = PathProvider.LogsFolderPath;
            // The suffix is appended straight to "install.log" in yyyyMMdd-HHmmss form, with no
            // separator, so each installer run keyed by its last write time gets its own file.
            string dest = Path.Combine(path, InstallerLogFileName + timestamp.ToString("yyyyMMdd-HHmmss"));
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // An unchanged installer log maps to the same destination name, so relaunches do not
            // copy it again.
            if (!File.Exists(dest))
            {
                File.Copy(src, dest);
            }
        }

        private bool CheckParameters()
        {
            var commandLineService = Container.GetInstance<ICommandLineService>();
            // The fake price provider is used only when debug mode and the command-line flag are
            // both on. The null adapter then fills the named "PriceStreamerAdapter" slot in place
            // of the real streamer.
            if (this.Container.GetInstance<IBrandedApplication>().Configuration.IsDebugMode &&
                commandLineService.UseFakePriceProvider)
            {
                this.Container.Register<IFakePriceProvider, FakePriceStreamerAdapter>(new PerContainerLifetime());
                this.Container.RegisterMultiple<NullPriceStreamerAdapter, DataAdapter, IPriceStreamerAdapter>(new PerContainerLifetime(), "PriceStreamerAdapter");
            }
            else
            {
                this.Container.RegisterMultiple<PriceStreamerAdapter, DataAdapter, IPriceStreamerAdapter>(new PerContainerLifetime(), "PriceStreamerAdapter");
            }

            // Turns off UI virtualization for this run when the command line asks for it.
            if (commandLineService.VirtualizationDisabled)
            {
                this.Container.GetInstance<IUISettings>().VirtualizationEnabled = false;
            }

            // The adapter registrations above happen even when the command line turns out to be
            // invalid. In that case the error is shown, shutdown is made explicit and requested,
            // and true tells Run to stop.
            if (!commandLineService.IsValid)
            {
                Container.GetInstance<IInteractionService>().ShowErrorBox(commandLineService.GetErrorMessage());
                this.Application.ShutdownMode = ShutdownMode.OnExplicitShutdown;
                this.Application.Shutdown();
                return true;
            }

            return false;
        }

        private void ShowLoginDialog()
        {
            var interactionService = this.Container.GetInstance<IInteractionService>();
            var commandLineService = this.Container.GetInstance<ICommandLineService>();

            // Launch types not listed here open no dialog.
            switch (commandLineService.LaunchType)
            {
                case LaunchType.Normal:
                    this.ShowNormalLogin(string.Empty);
                    break;

                case LaunchType.Parameterized:
                    var passiveLoginViewModel = this.Container.GetInstance<PassiveLoginViewModel>();
                    passiveLoginViewModel.StartLogin();
                    // A null dialog result counts as false, so both cancel and null shut the
                    // application down.
                    if (!(interactionService.ShowDialog<PassiveLoginView>(passiveLoginViewModel) ?? false))
                    {
                        this.Application?.Shutdown();
                    }

                    break;

                case LaunchType.SessionSpecified:
                    var sessionSpecifiedViewModel = this.Container.GetInstance<SessionSpecifiedLoginViewModel>();
                    sessionSpecifiedViewModel.StartLogin();
                    var result = interactionService.ShowDialog<PassiveLoginView>(sessionSpecifiedViewModel);
                    // Only an explicit false falls back to the normal login, carrying the session
                    // login's status message. A null result leaves things as they are.
                    if (result.HasValue && !result.Value)
                    {
                        this.ShowNormalLogin(sessionSpecifiedViewModel.StatusMessage);
                    }

                    break;

                case LaunchType.CommandLineHelp:
                    // Passing "DebugMode" lets the help text include debug-only parameters;
                    // outside debug mode null is passed.
                    var debugMode = (this.Container.GetInstance<IBrandedApplication>().Configuration.IsDebugMode) ? "DebugMode" : null;
                    interactionService.ShowText("Available command line parameters", commandLineService.GetCommandLineHelp(debugMode),
                        delegate(IDialogViewModel m)
                        {
                            const double HelpWindowWidth = 800d;
                            const double HelpWindowHeight = 300d;

                            m.DialogWidth = HelpWindowWidth;
                            m.DialogHeight = HelpWindowHeight;

                            var viewModel = ((TextViewModel)m);
                            // A monospaced font keeps the help text's columns aligned.
                            viewModel.FontName = FontHelper.CreateFontFamily("Courier New");

                            viewModel.IsModal = true;
                        });
                    // After the help text is shown, the application shuts down without logging in.
                    this.Application.Shutdown();
                    break;

            }
        }

        private void ShowNormalLogin(string error)
        {
            TerminalLoginViewModel loginViewModel = this.Container.GetInstance<TerminalLoginViewModel>();
            // A normal launch passes an empty string, so the view model's own status message is
            // kept unless a fallback error is given.
            if (!string.IsNullOrEmpty(error))
            {
                loginViewModel.StatusMessage = error;
            }

            this.Container.GetInstance<IInteractionService>().ShowDialog<LoginView>(loginViewModel);
        }
    }
}
