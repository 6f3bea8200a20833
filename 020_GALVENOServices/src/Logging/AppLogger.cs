namespace GALVENO.Services.Logging
{
    using GALVENO.Services.Storage;
    using log4net;
    using log4net.Config;

    /// <summary>
    /// The application's log. Created with the path provider, it configures log4net from the
    /// application configuration, with the logs folder in the "LogsFolder" property.
    /// </summary>
    public class AppLogger : LoggerBase
    {
        private const string AppLoggerName = "App";

        /// <summary>
        /// Property that the configuration's appenders name in their file paths.
        /// </summary>
        public const string LogsFolderProperty = "LogsFolder";

        public AppLogger(IPathProvider pathProvider)
            : base(Configure(pathProvider))
        {
        }

        /// <summary>
        /// A log of that name in the configuration made by the application's logger.
        /// </summary>
        protected AppLogger(string name)
            : base(name)
        {
        }

        /// <summary>
        /// The application's logger, set by the bootstrapper, for objects that aren't created by
        /// the container.
        /// </summary>
        public static AppLogger Default { get; set; }

        private static string Configure(IPathProvider pathProvider)
        {
            GlobalContext.Properties[LogsFolderProperty] = pathProvider.LogsFolderPath;
            XmlConfigurator.Configure();
            return AppLoggerName;
        }
    }
}
