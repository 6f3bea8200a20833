namespace SolnoTix.Shell
{
#if CODE_ANALYSIS
    using System.Diagnostics.CodeAnalysis;
#endif

    using GALVENO.UI.Core;
    using SolnoTix.UI.Core;

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : BrandedApplication
    {
        /// <summary>
        /// Gets the application key.
        /// </summary>
        /// <value>
        /// The application key.<br/>
        /// Key should be unique within environment, also should be version independent.<br/>
        /// Next phrase will help to select key: I think so that this will be same for all installations of application.
        /// </value>
        public override string ApplicationKey => ApplicationKeyFactory.GetTerminalAppKey(Broker);

        /// <summary>
        /// Mains this instance.
        /// </summary>
        [System.STAThread]
        public static void Main()
        {
            var xmlInitializeTask = new System.Action(TerminalModule.Module.InitXmlSerializer).BeginInvoke(null, null);

            System.Threading.ThreadPool.SetMinThreads(40, 20);
            System.Net.ServicePointManager.SetTcpKeepAlive(
                true,
                (int)IxneDor.DateTimeManagement.TimeConverter.ConvertSecondsToMilliseconds(30),
                (int)IxneDor.DateTimeManagement.TimeConverter.ConvertSecondsToMilliseconds(30));

            System.Net.ServicePointManager.MaxServicePointIdleTime = (int)System.TimeSpan.FromMinutes(20).TotalMilliseconds;

            App application = new App();
            application.InitializeComponent();

            xmlInitializeTask.AsyncWaitHandle.WaitOne(1000);

            application.Run();
            System.Environment.Exit(0);
        }

        /// <summary>
        /// Creates the bootstrapper.
        /// </summary>
        /// <returns></returns>
        protected override GALVENO.UI.Core.Bootstrapper CreateBootstrapper()
        {
            return new Bootstrapper(this, this.PathProvider);
        }
    }
}
