using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using SolnoTix.UI.Business.Services;

namespace SolnoTix.UI.Core
{
    /// <summary>
    /// App info of a branded application: the branch comes from the brand configuration the
    /// running <see cref="BrandedApplication"/> loaded; subclasses name the application key.
    /// </summary>
    public abstract class BrandedAppInfoProvider : AppInfoProvider
    {
        /// <summary>
        /// The terminal shell's executable (SolnoTix.Shell), started from the program folder.
        /// </summary>
        private const string TerminalStartupPath = "SolnoTix.Shell.exe";

        /// <summary>
        /// Copies the branch once, when the provider is built.
        /// </summary>
        protected BrandedAppInfoProvider()
        {
            this.Branch = CiApplication.CiCurrent.Branch;
            this.TerminalApp = new ApplicationInfo(TerminalStartupPath, ApplicationKeyFactory.GetTerminalAppKey(((BrandedApplication)CiApplication.CiCurrent).Broker));
        }

        /// <inheritdoc />
        public override string Branch { get; }

        /// <summary>
        /// Gets the terminal app info: its executable and the key of the running brand.
        /// </summary>
        public IApplicationInfo TerminalApp { get; }
    }
}
