namespace CydaFen.Shell
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using IxneDor.Interfaces;
    using GALVENO.Services.Storage;
    using GALVENO.UI.Core;
    using GALVENO.UI.Interfaces;
    using CydaFen.DeveloperModule.Business.PropertyRegistry;
    using CydaFen.DeveloperModule.Business.Settings;
    using SolnoTix.Controls;
    using SolnoTix.Services;
    using SolnoTix.UI.Core;
    using LightInject;
    using SettingsDataType = CydaFen.DeveloperModule.Business.Settings.SettingsDataType;

    /// <summary>
    /// The Development Studio bootstrapper.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Bootstrapper : BrandedBootstrapper
    {
        private const string SecondInstanceLaunchedMessage = "Instance of the Development Studio is already running.";

        private const string InformationTitle = "Information";

        private Splasher _splasher;

        private ApplicationSingleton _singleton;

        /// <summary>
        /// Gets module a catalog uri.
        /// </summary>
        protected override string ModuleCatalogUri => "/CydaFen.Shell;component/ModuleCatalog.xaml";

        /// <summary>
        /// Initializes a new instance of the <see cref="Bootstrapper"/> class.
        /// </summary>
        /// <param name="application">
        /// The application.
        /// </param>
        /// <param name="pathProvider">
        /// The path provider.
        /// </param>
        public Bootstrapper(IApplication application, IPathProvider pathProvider)
            : base(application, pathProvider)
        {
        }

        /// <summary>
        /// Method executed when the application starts.
        /// </summary>
        /// <param name="runWithDefaultConfiguration">
        /// Should the system run with default configuration.
        /// </param>
        public override void Run(bool runWithDefaultConfiguration)
        {
            base.Run(runWithDefaultConfiguration);

            // The shell is initialized after the base run, and application events are raised only
            // once the shell is up and the splash screen is closed.
            InitializeShell();

            base.RaiseApplicationEvents();
        }

        /// <summary>
        /// Initialize shell method.
        /// </summary>
        protected override void InitializeShell()
        {
            base.InitializeShell();

            _splasher.Close();
        }

        /// <summary>
        /// Get theme.
        /// </summary>
        /// <returns>
        /// The theme.
        /// </returns>
        protected override string GetTheme()
        {
            // Falls back to the base theme when no theme has been saved.
            return Container.GetInstance<ISettingsService>().LoadData<string>(SettingsDataType.CurrentTheme) ?? base.GetTheme();
        }

        /// <summary>
        /// Check if another instance of the Dev Studio is already running.
        /// </summary>
        protected override void CheckRunningInstances()
        {
            base.CheckRunningInstances();

            // The mutex name includes the brand, so each brand allows one running copy of its own.
            _singleton = new ApplicationSingleton("FenvaRexDevStudionMutex" + Config.Default.Brand);
            if (_singleton.IsFirstInstance)
            {
                // The splash screen is only created for the first instance; InitializeShell closes
                // it and expects it to exist.
                _splasher = new Splasher(Application.Version, Application.VersionLabelColor);
                _splasher.Show();
            }
            else
            {
                MessageBox.Show(
                    SecondInstanceLaunchedMessage,
                    InformationTitle,
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);

                // Throwing ends startup after the user is told about the running copy, so nothing
                // below this point runs for a second instance.
                throw new SecondInstanceException(SecondInstanceLaunchedMessage);
            }
        }

        /// <summary>
        /// Register application resources.
        /// </summary>
        protected override void RegisterResources()
        {
            // The registry is loaded before it is published so the interface binds to filled data
            // under the "Properties" key.
            Container.GetInstance<IPropertyRegistry>().LoadAll();
            // Adding a key that already exists in the resource dictionary throws, so this must run
            // once per application.
            Application.Resources.Add("Properties", Container.GetInstance<IPropertyRegistry>());

            base.RegisterResources();
        }

        /// <summary>
        /// Configures branded services.
        /// </summary>
        protected override void ConfigureBrandedServices()
        {
        }
    }
}
