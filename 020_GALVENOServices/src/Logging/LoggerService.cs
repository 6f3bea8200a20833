/*
 * Creates pattern-formatted file appenders and attaches them to, or detaches them from, loggers of
 * the default log4net repository. CreateAppender records which logger each new appender is for, in
 * a dictionary shared under a lock; AddAppenders and RemoveAppenders look that logger up, falling
 * back to the root logger for appenders they did not create. After each batch, the repository is
 * marked configured and a configuration-change event is raised.
 */
namespace GALVENO.Services.Logging
{
    using System.Collections.Generic;
    using System.Linq;

    using log4net;
    using log4net.Appender;
    using log4net.Layout;
    using log4net.Repository.Hierarchy;

    /// <summary>
    /// ILoggerService over the default log4net repository.
    /// </summary>
    public class LoggerService : ILoggerService
    {
        private const string Pattern = "%date [%thread] %-5level %logger - %message%newline%exception";

        /// <summary>
        /// The logger each created appender belongs to.
        /// </summary>
        private readonly Dictionary<IAppender, string> _loggerNames = new Dictionary<IAppender, string>();

        /// <inheritdoc/>
        public IAppender CreateAppender(string loggerName, string appenderName, string filePath)
        {
            var layout = new PatternLayout(Pattern);
            // Layouts and appenders read their settings only on ActivateOptions, so it has to run
            // after the properties are set; for the appender, that is when the file is opened.
            layout.ActivateOptions();
            var appender = new FileAppender
            {
                Name = appenderName,
                File = filePath,
                AppendToFile = true,
                Layout = layout,
            };
            appender.ActivateOptions();
            lock (this._loggerNames)
            {
                this._loggerNames[appender] = loggerName;
            }

            return appender;
        }

        /// <inheritdoc/>
        public void AddAppenders(params IAppender[] appenders)
        {
            foreach (var appender in appenders)
            {
                this.GetLoggerOf(appender).AddAppender(appender);
            }

            this.Changed();
        }

        /// <inheritdoc/>
        public void RemoveAppenders(params IAppender[] appenders)
        {
            foreach (var appender in appenders)
            {
                // The logger is looked up before the dictionary entry is removed below; in the
                // other order the appender would be detached from the root logger instead.
                this.GetLoggerOf(appender).RemoveAppender(appender);
                appender.Close();
                lock (this._loggerNames)
                {
                    this._loggerNames.Remove(appender);
                }
            }

            this.Changed();
        }

        /// <inheritdoc/>
        public IAppender GetAppender(string name)
        {
            // Only appenders attached to some logger are found, so one that is created but not yet
            // added gives null.
            return LogManager.GetRepository().GetAppenders().FirstOrDefault(e => e.Name == name);
        }

        /// <inheritdoc/>
        public ILog GetLogger(string name)
        {
            // Gives null instead of creating a logger when none has that name.
            return LogManager.Exists(name);
        }

        private static Hierarchy Repository => (Hierarchy)LogManager.GetRepository();

        private Logger GetLoggerOf(IAppender appender)
        {
            string loggerName;
            lock (this._loggerNames)
            {
                this._loggerNames.TryGetValue(appender, out loggerName);
            }

            return loggerName == null ? Repository.Root : (Logger)Repository.GetLogger(loggerName);
        }

        private void Changed()
        {
            Repository.Configured = true;
            Repository.RaiseConfigurationChanged(System.EventArgs.Empty);
        }
    }
}
