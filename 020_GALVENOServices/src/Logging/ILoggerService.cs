namespace GALVENO.Services.Logging
{
    using log4net;
    using log4net.Appender;

    /// <summary>
    /// Adds and removes log4net appenders while the application runs (for diagnostics).
    /// </summary>
    public interface ILoggerService
    {
        /// <summary>
        /// A file appender named appenderName, writing to filePath, for the logger of that name;
        /// it writes once added with AddAppenders.
        /// </summary>
        IAppender CreateAppender(string loggerName, string appenderName, string filePath);

        void AddAppenders(params IAppender[] appenders);

        void RemoveAppenders(params IAppender[] appenders);

        /// <summary>
        /// The configured appender of that name, or null.
        /// </summary>
        IAppender GetAppender(string name);

        /// <summary>
        /// The logger of that name if the configuration has one, otherwise null.
        /// </summary>
        ILog GetLogger(string name);
    }
}
