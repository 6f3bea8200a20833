namespace CydaFen.Shell
{
    using GALVENO.UI.Core;
    using SolnoTix.UI.Core;

    /// <summary>
    /// Interaction logic for App.xaml: the Development Studio.
    /// </summary>
    public partial class App : BrandedApplication
    {
        /// <summary>
        /// Gets the application key: unique within the environment, the same for every version and
        /// installation of the studio of a broker.
        /// </summary>
        public override string ApplicationKey => ApplicationKeyFactory.GetStudioAppKey(Broker);

        /// <summary>
        /// Starts the Development Studio.
        /// </summary>
        [System.STAThread]
        public static void Main()
        {
            // The serializers are prepared while the application object is built.
            var xmlInitializeTask = new System.Action(DeveloperModule.Module.InitXmlSerializer).BeginInvoke(null, null);

            App application = new App();
            application.InitializeComponent();

            xmlInitializeTask.AsyncWaitHandle.WaitOne(1000);

            application.Run();
            System.Environment.Exit(0);
        }

        /// <summary>
        /// Creates the bootstrapper.
        /// </summary>
        protected override GALVENO.UI.Core.Bootstrapper CreateBootstrapper()
        {
            return new Bootstrapper(this, this.PathProvider);
        }
    }
}
