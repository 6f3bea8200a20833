/*
 * While started, copies events of the MultyStreamer logger into a diagnostics file. Start asks the
 * logger service for a file appender, narrows it with filters and registers it; Stop unregisters
 * it and drops the reference.
 */
using GALVENO.Services.Interfaces;
using GALVENO.Services.Logging;
using log4net.Appender;
using log4net.Core;
using log4net.Filter;

namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Diagnostics
{
    public class ApplicationLevelLoggingDiagnostics : DiagnosticsBase
    {
        private const string LoggerName = "MultyStreamer";

        private readonly ILoggerService _loggerService;
        private FileAppender _appender;

        public ApplicationLevelLoggingDiagnostics(IStorageService storageService, ILoggerService loggerService) : base(storageService)
        {
            _loggerService = loggerService;
        }

        public override void Start(object settings)
        {
            base.Start(settings);

            _appender = _loggerService.CreateAppender(LoggerName, $"Diagnostics_{LoggerName}", GetFilePath("MultyStreamer.txt")) as FileAppender;
            // If the created appender is not a FileAppender, Start ends here and no appender is
            // registered.
            if (_appender == null)
            {
                return;
            }

            // Existing filters are removed first. The combined logger-name and Info-to-Fatal level
            // filter comes next, and the closing DenyAllFilter drops every event the earlier
            // filter does not accept.
            _appender.ClearFilters();
            var and = new AndFilter();
            and.AddFilter(new LoggerMatchFilter { LoggerToMatch = LoggerName });
            and.AddFilter(new LevelRangeFilter { LevelMin = Level.Info, LevelMax = Level.Fatal });
            _appender.AddFilter(and);
            _appender.AddFilter(new DenyAllFilter());

            _loggerService.AddAppenders(_appender);
        }

        public override void Stop()
        {
            _loggerService.RemoveAppenders(_appender);

            _appender = null;

            base.Stop();
        }
    }
}
