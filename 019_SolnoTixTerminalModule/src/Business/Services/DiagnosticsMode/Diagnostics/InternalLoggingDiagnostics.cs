/*
 * While diagnostics runs, adds extra log4net appenders through the logger service, each capturing
 * one named log into its own text file, and removes them on stop. The InternalLoggingSettings
 * flags passed to Start decide which logs are captured.
 */
namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Diagnostics
{
    using System.Collections.Generic;
        
    using GALVENO.Services;
    using GALVENO.Services.Interfaces;
    using GALVENO.Services.Logging;

    using log4net.Appender;

    using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Settings;
        

    /// <summary>
    /// Includes certain kind of logs during diagnostics operation.
    /// </summary>
    public class InternalLoggingDiagnostics : DiagnosticsBase
    {
        private readonly List<IAppender> _appenders = new List<IAppender>();
        private readonly ILoggerService _loggerService;

        private InternalLoggingSettings _settings;

        public InternalLoggingDiagnostics(IStorageService storageService, ILoggerService loggerService)
            : base(storageService)
        {
            if (loggerService == null)
            {
                throw new System.ArgumentNullException(nameof(loggerService));
            }

            _loggerService = loggerService;
        }

        /// <inheritdoc/>
        public override void Start(object settings)
        {
            base.Start(settings);
            // A null settings object, or one of another type, ends Start right after base.Start
            // with no appenders added.
            _settings = settings as InternalLoggingSettings;

            if (_settings == null)
            {
                return;
            }

            if (_settings.Trace)
            {
                CreateAppender("App");
            }

            if (_settings.Requests)
            {
                // The Requests flag adds two appenders, Requests and RequestProcessor.
                CreateAppender("Requests");
                CreateAppender("RequestProcessor");
            }

            if (_settings.GoogleAnalytics)
            {
                CreateAppender("GoogleAnalytics");
            }

            // All chosen appenders are registered in one call after the list is built.
            _loggerService.AddAppenders(_appenders.ToArray());
        }

        /// <inheritdoc/>
        public override void Stop()
        {
            base.Stop();
            // Removes exactly what Start added and then empties the list, so a later Start begins
            // fresh. If Start returned early, the list is empty and nothing is removed.
            _loggerService.RemoveAppenders(_appenders.ToArray());
            _appenders.Clear();
        }

        private void CreateAppender(string name)
        {
            // For name Requests, the appender is named Diagnostics_Requests and writes to the path
            // that GetFilePath gives for Requests.txt.
            _appenders.Add(_loggerService.CreateAppender(name, "Diagnostics_" + name, GetFilePath(name + ".txt")));
        }
    }
}
