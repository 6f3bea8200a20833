/*
 * Turns parsed command-line parameters into the terminal's launch settings. The constructor
 * chooses a launch type by priority and checks that the values this type needs are usable. Only
 * when they are does it copy the parameters and the resolved server into its read-only properties.
 * Otherwise those properties keep their defaults and the launch type falls back to Normal.
 * GetErrorMessage names the first failing value through localized text, and GetCommandLineHelp
 * lists every switch declared on CommandLineParameters.
 */
using System;
using System.Text;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.Services;
using GALVENO.Services.SystemEnvironment;
using SolnoTix.Services.Server;
using SolnoTix.TerminalModule.Services.CommandLine;

namespace SolnoTix.TerminalModule.Services.CommandLine
{
    public class CommandLineService : ICommandLineService
    {
        private const string ServerTypeLive = "Live";
        private const string ServerTypePreprod = "PreProduction";
        private const string InvalidUsernameKey = "CommandLine_UserName";
        private const string InvalidPasswordKey = "CommandLine_InvalidPassword";
        private const string InvalidServerKey = "CommandLine_InvalidServer";
        private const string InvalidVersionCheckKey = "CommandLine_InvalidVersionCheck";
        private readonly IServerRegistry _serverRegistry;
        private readonly ILocalizationRegistry _localizationRegistry;
        private readonly CommandLineParameters _parameters;

        public bool IsValid { get; }

        public string UserName { get; }

        public bool RestartIsPending { get; }

        public string Password { get; }

        public bool VirtualizationDisabled { get; }

        public bool PerformanceEnabled { get; }

        public ServerInfo Server { get; }

        public bool IsVersionCheck { get; }

        public string Session { get; }

        public LaunchType LaunchType { get; }

        public bool UseFakePriceProvider { get; }

        public CommandLineService(IServerRegistry serverRegistry, ILocalizationRegistry localizationRegistry, CommandLineParameters parameters)
        {
            _localizationRegistry = localizationRegistry;
            _serverRegistry = serverRegistry;
            _parameters = parameters;
            var launchType = GetLaunchType();
            IsValid = CheckIsValid(launchType);
            // On failure nothing besides IsValid and LaunchType is set, so Server, UserName,
            // Session and the flags stay null or false. Callers reading them must check IsValid
            // first.
            if (!IsValid)
            {
                LaunchType = LaunchType.Normal;
                return;
            }
            LaunchType = launchType;
            Session = _parameters.Session;
            var isVersionCheck = _parameters.GetVersionCheck();
            // A missing or unrecognized vc value counts as true here. For Parameterized launches
            // an unrecognized value has already failed CheckIsValid, so only the other launch
            // types reach this line with null.
            IsVersionCheck = !isVersionCheck.HasValue || isVersionCheck.Value;
            Server = GetServerInfo();
            Password = _parameters.Password;
            UserName = _parameters.UserName;
            RestartIsPending = _parameters.RestartIsPending;
            PerformanceEnabled = _parameters.PerformanceEnabled;
            VirtualizationDisabled = _parameters.VirtualizationDisabled;
            UseFakePriceProvider = _parameters.UseFakePriceProvider;
        }

        public string GetCommandLineHelp(string schema)
        {
            var type = typeof(CommandLineParameters);
            var builder = new StringBuilder();
            // Each switch becomes one line: a dash, then the name left-aligned in a 20-character
            // column, then the description. For example, "-user" is followed by 16 spaces, then "
            // - Specifies user name." and a line break.
            new CommandLineSwitchAttributesCollection(type, schema).ForEach(pair =>
                builder.AppendFormat("-{0,-20} - {1} {2}", pair.Item1.Name, pair.Item1.Description, Environment.NewLine));
            return builder.ToString();
        }

        /// <summary>
        /// The checks run in a fixed order regardless of launch type, and the first failure wins.
        /// With no user name, the message is about the user name even if the server is also
        /// unknown. An empty string means every check passed.
        /// </summary>
        public string GetErrorMessage()
        {
            if (!_parameters.IsUserNameValid)
            {
                return GetString(InvalidUsernameKey);
            }
            if (!_parameters.IsPasswordValid)
            {
                return GetString(InvalidPasswordKey);
            }
            if (GetServerInfo() == null)
            {
                return GetString(InvalidServerKey);
            }
            if (!_parameters.IsVersionCheckValid)
            {
                return GetString(InvalidVersionCheckKey);
            }
            return string.Empty;
        }

        /// <summary>
        /// Help outranks a session, and a session outranks a user name. Session and UserName count
        /// only when they contain non-whitespace text.
        /// </summary>
        private LaunchType GetLaunchType()
        {
            if (_parameters.Help)
            {
                return LaunchType.CommandLineHelp;
            }
            if (!string.IsNullOrWhiteSpace(_parameters.Session))
            {
                return LaunchType.SessionSpecified;
            }
            if (!string.IsNullOrWhiteSpace(_parameters.UserName))
            {
                return LaunchType.Parameterized;
            }
            return LaunchType.Normal;
        }

        private bool CheckIsValid(LaunchType launchType)
        {
            switch (launchType)
            {
                case LaunchType.Parameterized:
                    return _parameters.IsPasswordValid &&
                           _parameters.IsUserNameValid &&
                           _parameters.IsVersionCheckValid &&
                           (GetServerInfo() != null);
                // GetLaunchType returns SessionSpecified only for a non-whitespace session, which
                // also makes IsPasswordValid true. This branch therefore accepts every such
                // launch.
                case LaunchType.SessionSpecified:
                    return _parameters.IsPasswordValid;
                // Help and Normal launches need no further values and are always valid.
                default:
                    return true;
            }
        }

        /// <summary>
        /// Explicit URLs win: when both the Light Streamer and API URLs are non-empty, a custom
        /// server is built from them, and the DMA URL is passed along even if empty. Otherwise an
        /// empty env or "live" in any case selects the live server, and "preproduction" selects the
        /// practice server. Any other value yields null, which makes a Parameterized launch
        /// invalid.
        /// </summary>
        private ServerInfo GetServerInfo()
        {
            if (!string.IsNullOrEmpty(_parameters.LsUrl) && !string.IsNullOrEmpty(_parameters.ApiUrl))
            {
                return new ServerInfo(ServerInfo.CustomServerName, _parameters.ApiUrl, _parameters.DmaUrl,
                    _parameters.LsUrl);
            }
            if (string.IsNullOrEmpty(_parameters.Server) ||
                string.Compare(_parameters.Server, ServerTypeLive, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return _serverRegistry.GetLiveServer();
            }
            if (string.Compare(_parameters.Server, ServerTypePreprod, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return _serverRegistry.GetPracticeServer();
            }
            return null;
        }

        private string GetString(string key)
        {
            return _localizationRegistry.CurrentProvider.GetString(key, false);
        }
    }
}
