using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using SolnoTix.Services;
using SolnoTix.Services.Interfaces;
using SolnoTix.UI.Business.Services;

namespace SolnoTix.UI.Core
{
    /// <summary>
    /// App info of a branded application: the branch comes from the brand configuration the
    /// running <see cref="BrandedApplication"/> loaded; subclasses name the application key.
    /// </summary>
    public abstract class BrandedAppInfoProvider : AppInfoProvider, IBrandedAppInfoProvider
    {
        /// <summary>
        /// The terminal shell's executable (SolnoTix.Shell), started from the program folder.
        /// </summary>
        private const string TerminalStartupPath = "SolnoTix.Shell.exe";

        /// <summary>
        /// The development studio shell's executable (CydaFen.Shell), started from the program folder.
        /// </summary>
        private const string DevStudioStartupPath = "CydaFen.Shell.exe";

        /// <summary>
        /// Copies the branch once, when the provider is built.
        /// </summary>
        protected BrandedAppInfoProvider()
        {
            this.Branch = CiApplication.CiCurrent.Branch;
            var application = (BrandedApplication)CiApplication.CiCurrent;
            this.TerminalApp = new ApplicationInfo(TerminalStartupPath, ApplicationKeyFactory.GetTerminalAppKey(application.Broker));
            this.DevStudioApp = new ApplicationInfo(DevStudioStartupPath, ApplicationKeyFactory.GetStudioAppKey(application.Broker));

            // The chart and margin applications are not part of this program: only their keys are known.
            this.ChartApp = new ApplicationInfo(null, ApplicationKeyFactory.GetChartAppKey(application.Broker));
            this.MargineLiveApp = new ApplicationInfo(null, ApplicationKeyFactory.GetMarginLiveKey(application.Broker));
            this.Configuration = application.Configuration as Config;
        }

        /// <inheritdoc />
        public override string Branch { get; }

        /// <summary>
        /// Gets the terminal app info: its executable and the key of the running brand.
        /// </summary>
        public IApplicationInfo TerminalApp { get; }

        /// <summary>
        /// Gets the development studio app info: its executable and the key of the running brand.
        /// </summary>
        public IApplicationInfo DevStudioApp { get; }

        /// <summary>
        /// Gets the chart app's single-instance key of the running brand.
        /// </summary>
        public IApplicationInfo ChartApp { get; }

        /// <summary>
        /// Gets the margin app's single-instance key of the running brand.
        /// </summary>
        public IApplicationInfo MargineLiveApp { get; }

        /// <summary>
        /// Gets the brand configuration the running application loaded.
        /// </summary>
        public Config Configuration { get; }
    }
}
