using IxneDor.SystemEnvironment.CommandLine;
using System;
using SolnoTix.Services.Server;

namespace SolnoTix.TerminalModule.Business.Services.CommandLine
{
    /// <summary>
    /// Represents information from command line
    /// </summary>
    public class CommandLineParameters
    {
        #region Constants
        /// <summary>
        /// Switch names are typed after a dash; the help text refers to -pass and -pellalix_url.
        /// </summary>
        private const string ServerParameterName = "env";
        private const string UserParameterName = "user";
        private const string PasswordParameterName = "pass";
        private const string VersionCheckParameterName = "vc";
        private const string SessionParameterName = "session";
        private const string LsUrlParameterName = "ls_url";
        private const string ApiUrlParameterName = "pellalix_url";

        private const string ServerTypeLive = "Live";
        private const string ServerTypePreprod = "PreProduction";
        
        private const string VersionCheckYes = "Yes";
        private const string VersionCheckNo = "No";

        private const string HelpDescription = "Shows this help.";

        // Create a string for carriage return and aligned text;
        private const string NewLine = "\n                   ";
        #endregion

        #region Fields

        private readonly IServerRegistry _serverRegistry;

        #endregion

        /// <summary>
        /// Gets or sets user name.
        /// </summary>
        /// <value>
        /// The user.
        /// </value>
        [CommandLineSwitch(UserParameterName, "Specifies user name.")]
        public string UserName { get; set; }
        /// <summary>
        /// Gets or sets user password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        [CommandLineSwitch(PasswordParameterName, "Specifies user password.")]
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets user session.
        /// </summary>
        /// <value>
        /// The session.
        /// </value>
        [CommandLineSwitch(SessionParameterName, "Specifies session ID. If this parameter is specified -pass parameter is not required.")]
        public string Session { get; set; }

        /// <summary>
        /// Gets or sets server type.
        /// </summary>
        /// <value>
        /// The server.
        /// </value>
        [CommandLineSwitch(ServerParameterName,
            "Specifies environment type. Available values: Live/PreProduction." +
            NewLine +
            "This parameter is ignored if both -pellalix_url and -ls_url parameters are specified.")]
        public string Server { get; set; }

        /// <summary>
        /// Gets or sets user ls url.
        /// </summary>
        /// <value>
        /// The ls url.
        /// </value>
        [CommandLineSwitch(LsUrlParameterName, "Specifies Light Streamer url.")]
        public string LsUrl { get; set; }

        /// <summary>
        /// Gets or sets user api url.
        /// </summary>
        /// <value>
        /// The api url.
        /// </value>
        [CommandLineSwitch(ApiUrlParameterName, "Specifies PELLALIX url.")]
        public string ApiUrl { get; set; }

        /// <summary>
        /// Gets or sets whether to check version or not.
        /// </summary>
        /// <value>
        /// User's preference about version checking.
        /// </value>
        [CommandLineSwitch(VersionCheckParameterName, "Specifies whether to check version on app start or not. Available values: Yes/No.")]
        public string IsVersionCheck { get; set; }

        /// <summary>
        /// Gets or sets whether to disable DataTable virtualization or not.
        /// </summary>
        /// <value>
        /// User's preference about virtualization.
        /// </value>
        [CommandLineSwitch("virtDisable", "If is specified then virtualization is disabled in the application.")]
        public bool VirtualiztionDisabled { get; set; }

        /// <summary>
        /// Gets or sets whether to use the fake price provider or not.
        /// </summary>
        /// <value>
        /// User's preference about the use of FakePriceProvider.
        /// </value>
        [CommandLineSwitch("fakePriceProvider", "If is specified then fake price provider is used.", "DebugBrand")]
        public bool UseFakePriceProvider { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show help.
        /// </summary>
        /// <value>
        /// <c>true</c> if [show help]; otherwise, <c>false</c>.
        /// </value>
        [CommandLineSwitch("help", HelpDescription), CommandLineAlias("h")]
        public bool Help { get; set; }

        /// <summary>
        /// gets or sets command line parameters for writing performance results to logs.
        /// </summary>
        [CommandLineSwitch("perf", "If is specified then performance counters in to log files.")]
        public bool PerformanceEnabled { get; set; }

        /// <summary>
        /// Gets whether user name is valid or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if user name is valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsUserNameValid
        {
            get
            {
                return (!string.IsNullOrEmpty(UserName));
            }
        }
        /// <summary>
        /// Gets whether password is valid or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if password is valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsPasswordValid
        {
            get
            {
                // A session ID replaces the password, so either one is enough.
                return !string.IsNullOrEmpty(Session) || !string.IsNullOrEmpty(Password);
            }
        }

        /// <summary>
        /// Gets whether server type value is valid or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if type is valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsServerValid
        {
            get
            {
                // This calls GetServerInfo on every read, so a custom ServerInfo is built and the
                // registry queried each time.
                return GetServerInfo() != null;
            }
        }

        /// <summary>
        /// Gets whether version check value is valid or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if version is valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsVersionCheckValid
        {
            get
            {
                return GetVersionCheck().HasValue;
            }
        }

        /// <summary>
        /// Gets whether all command line parameters are valid.
        /// </summary>
        /// <value>
        /// <c>true</c> if valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsAllValid
        {
            get
            {
                // A missing -env or -vc still counts as valid, because both default. Only user and
                // password or session are truly required.
                return IsUserNameValid && IsPasswordValid && IsServerValid && IsVersionCheckValid;
            }
        }

        /// <summary>
        /// Initializes a new instance of the CommandLineParameters class.
        /// </summary>
        /// <param name="serverRegistry">The server registry instance.</param>
        /// <exception cref="System.ArgumentNullException"><c>serverRegistry</c> is <c>null</c></exception>
        public CommandLineParameters(IServerRegistry serverRegistry)
        {
            if (serverRegistry == null)
            {
                throw new ArgumentNullException("serverRegistry");
            }
            _serverRegistry = serverRegistry;
        }

        /// <summary>
        /// Gets the server info.
        /// </summary>
        /// <returns></returns>
        public ServerInfo GetServerInfo()
        {
            // Both URLs are needed for a custom server. If only one is given, it is ignored and
            // -env decides.
            if(!string.IsNullOrEmpty(LsUrl) && !string.IsNullOrEmpty(ApiUrl))
            {
                return new ServerInfo(ServerInfo.CustomServerName, ApiUrl, LsUrl);
            }
            
            // With no -env, Live is used. Matching ignores case, so "live" also works.
            if (string.IsNullOrEmpty(Server) || String.Compare(Server, ServerTypeLive, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return _serverRegistry.GetLiveServer();
            }
            
            // PreProduction maps to the registry's practice server.
            if (String.Compare(Server, ServerTypePreprod, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return _serverRegistry.GetPracticeServer();
            }

            // Any other value gives null, which makes IsServerValid and IsAllValid false.
            return null;
        }

        /// <summary>
        /// Gets the version check.
        /// </summary>
        /// <returns></returns>
        public bool? GetVersionCheck()
        {
            // Checking defaults to on when -vc is missing or empty. "yes" in any case also means
            // on.
            if (String.IsNullOrEmpty(IsVersionCheck) || IsVersionCheck == string.Empty || String.Compare(IsVersionCheck, VersionCheckYes, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }

            if (String.Compare(IsVersionCheck, VersionCheckNo, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return false;
            }

            // Null means the value is not recognised, and IsVersionCheckValid reports that.
            return null;
        }
    }
}
