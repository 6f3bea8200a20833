/*
 * Holds the terminal's command-line switches as attributed properties and fills one instance by
 * parsing the raw process command line. The attributes give each switch its name and help text,
 * and some switches also get a short alias. The derived properties and GetVersionCheck judge
 * whether the user name, the password or session, and the version-check value are usable.
 * CommandLineService reads an instance to decide the launch type and its validity, and builds its
 * help text from the same attributes.
 */
using System;
using GALVENO.Services.SystemEnvironment;

namespace SolnoTix.TerminalModule.Services.CommandLine
{
    public class CommandLineParameters
    {
        private const string ServerParameterName = "env";
        private const string ServerParameterDescription = "Specifies environment type. Available values: Live/PreProduction." +
                                                          NewLine +
                                                          "This parameter is ignored if both -pellalix_url and -ls_url and -dma_url parameters are specified.";
        private const string UserParameterName = "user";

        private const string PasswordParameterName = "pass";
        private const string VersionCheckParameterName = "vc";
        private const string SessionParameterName = "session";
        private const string SessionParameterDescription = "Specifies session ID. If this parameter is specified -pass parameter is not required.";
        private const string LsUrlParameterName = "ls_url";
        private const string ApiUrlParameterName = "pellalix_url";
        private const string DmaUrlParameterName = "dma_url";
        private const string VersionCheckYes = "Yes";
        private const string VersionCheckNo = "No";
        private const string HelpDescription = "Shows this help.";
        /// <summary>
        /// Placed between sentences of a description to continue it on a new, indented line of the
        /// help text.
        /// </summary>
        private const string NewLine = "\n" +
                                       "                   ";


        [CommandLineSwitch("enable-debug-options", @"Enable debug options.")]
        [CommandLineAlias("d")]
        public bool IsDebug { get; set; }

        [CommandLineSwitch(UserParameterName, @"Specifies user name.")]
        public string UserName { get; set; }

        [CommandLineSwitch(PasswordParameterName, @"Specifies user password.")]
        public string Password { get; set; }

        [CommandLineSwitch(SessionParameterName, SessionParameterDescription)]
        public string Session { get; set; }

        [CommandLineSwitch(ServerParameterName, ServerParameterDescription)]
        public string Server { get; set; }

        [CommandLineSwitch(LsUrlParameterName, "Specifies Light Streamer url.")]
        public string LsUrl { get; set; }

        [CommandLineSwitch(ApiUrlParameterName, @"Specifies PELLALIX url.")]
        public string ApiUrl { get; set; }

        [CommandLineSwitch(DmaUrlParameterName, @"Specifies PELLALIX dma url.")]
        public string DmaUrl { get; set; }

        [CommandLineSwitch(VersionCheckParameterName, "Specifies whether to check version on app start or not. Available values: Yes/No.")]
        public string IsVersionCheck { get; set; }

        [CommandLineSwitch("virtDisable", "If is specified then virtualization is disabled in the application.")]
        public bool VirtualizationDisabled { get; set; }

        [CommandLineSwitch("fakePriceProvider", "If is specified then fake price provider is used.")]
        public bool UseFakePriceProvider { get; set; }

        [CommandLineSwitch("help", HelpDescription)]
        [CommandLineAlias("h")]
        public bool Help { get; set; }

        [CommandLineSwitch("perf", "If is specified then performance counters in to log files.")]
        public bool PerformanceEnabled { get; set; }

        [CommandLineSwitch("use-standard-log-format", @"Makes standard log format.")]
        public bool StandardLogFormat { get; set; }

        [CommandLineSwitch("RestartIsPending", "Wait while previous app will exit")]
        public bool RestartIsPending { get; set; }

        /// <summary>
        /// True for any non-empty name, so a whitespace-only name still passes this check.
        /// </summary>
        public bool IsUserNameValid
        {
            get { return !string.IsNullOrEmpty(UserName); }
        }

        /// <summary>
        /// Either a session or a password satisfies this, so a session-based launch needs no
        /// password. Both empty gives false.
        /// </summary>
        public bool IsPasswordValid
        {
            get { return !string.IsNullOrEmpty(Session) || !string.IsNullOrEmpty(Password); }
        }

        public bool IsVersionCheckValid
        {
            get { return GetVersionCheck().HasValue; }
        }

        /// <summary>
        /// Builds a fresh instance and lets CommandLineParser write the parsed switch values into
        /// it from Environment.CommandLine. The schema is passed through unchanged and defaults to
        /// null.
        /// </summary>
        public static CommandLineParameters Create(string schema = null)
        {
            var parameters = new CommandLineParameters();
            new CommandLineParser(Environment.CommandLine, parameters, schema).Parse();
            return parameters;
        }

        /// <summary>
        /// Maps the vc text to a tri-state value, comparing case-insensitively. Missing or empty
        /// text gives true, so the check is on by default. "yes" gives true and "NO" gives false.
        /// Any other text, such as "maybe", gives null, which makes IsVersionCheckValid false.
        /// </summary>
        public bool? GetVersionCheck()
        {
            if (string.IsNullOrEmpty(IsVersionCheck) || string.Compare(IsVersionCheck, VersionCheckYes, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }

            if (string.Compare(IsVersionCheck, VersionCheckNo, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return false;
            }

            return null;
        }
    }
}
