/*
 * Extends the base application logger for debug mode only. In that mode the log4net rolling file
 * appender named "App" writes CSV rows with level, timestamp, type, thread, message, stack trace
 * and exception fields, unless the standard-log-format switch was given. Afterwards the repository
 * is marked as configured and its configuration-changed event is raised.
 */
using System;
using System.Linq;
using GALVENO.Services.Logging;
using GALVENO.Services.Storage;
using SolnoTix.Services;
using log4net;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using SolnoTix.TerminalModule.Services.CommandLine;
using LightInject;

namespace SolnoTix.TerminalModule.Services
{
    public class TerminalAppLogger : AppLogger
    {
        public TerminalAppLogger(IPathProvider pathProvider, CommandLineParameters parameters)
            :base(pathProvider)
        {
            if (SolnoTix.Services.Config.Default.IsDebugMode)
            {
                CreateDebugAppender(parameters);
            }
        }

        private static void CreateDebugAppender(CommandLineParameters parameters)
        {
            var logger = (Hierarchy) LogManager.GetRepository();
            var appender =
                logger.GetAppenders()
                    .FirstOrDefault(e => e.Name == "App") as RollingFileAppender;

            // When no appender of that name and type exists, nothing is changed, including the
            // configuration flag.
            if (appender == null)
            {
                return;
            }
            if (!parameters.StandardLogFormat)
            {
                appender.Layout = new CsvPatternLayout("%level%newfield%date{M/d/yyyy H:mm:ss.fff}%newfield%type%newfield%thread%newfield%message%newfield%stacktrace{20}%newfield%exception%endrow");
            }
            logger.Configured = true;
            logger.RaiseConfigurationChanged(EventArgs.Empty);
        }
    }
}
