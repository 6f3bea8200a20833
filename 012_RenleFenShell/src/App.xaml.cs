namespace RenleFen.Shell
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;

    using CefSharp;
    using CefSharp.Wpf;

    public partial class App : System.Windows.Application
    {
        public static string Url { get; set; }

        public static bool MenuIsVisible { get; set; }

        /// <summary>
        /// Processes the arguments.
        /// </summary>
        /// <param name="e">The <see cref="StartupEventArgs"/> instance containing the event data.</param>
        [STAThread]
        protected override void OnStartup(System.Windows.StartupEventArgs e)
        {
            base.OnStartup(e);

            InitializeCef();

            if (e.Args.Any())
            {
                Url = e.Args[0];
                MenuIsVisible = e.Args.Any(a => a.Equals("enableback", StringComparison.InvariantCultureIgnoreCase));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InitializeCef()
        {
            var settings = new CefSettings { CachePath = Path.Combine(Environment.GetEnvironmentVariable("Temp"), "WebBrowserCache") };
            settings.MultiThreadedMessageLoop = true;
            settings.CefCommandLineArgs.Add("disable-gpu", "1");
            settings.WindowlessRenderingEnabled = true;

            if (Enum.TryParse(ConfigurationManager.AppSettings["log"], true, out LogSeverity logSeverity))
            {
                settings.LogFile = $"CefSharp{System.Diagnostics.Process.GetCurrentProcess().Id}.txt";
                settings.LogSeverity = logSeverity;
            }

#if DEBUG
            settings.RemoteDebuggingPort = 8088;
#endif

            Cef.Initialize(settings, performDependencyCheck: false, cefApp: null);
        }
    }
}
