/*
 * Creates loggers backed by log4net in a repository of their own. That repository is configured
 * from a file beside the executing assembly and is watched for changes. Each reconfiguration
 * redirects the first file appender named "user-log" to a Logs folder in that same directory.
 * GetLogger hands out wrapped log4net loggers from this repository.
 */
using System;
using System.Linq;
using System.Reflection;

namespace ZenraNix.DataAPI.Logging
{
    internal class Log4NetLogFactory : ILoggerFactory
    {
        private const string REPOSITORY_NAME = "ZenraNix.DataAPI";
        private const string CONFIGURATION_FILE = "ZenraNix.DataAPI.log4net.config";

        private readonly log4net.Repository.ILoggerRepository repository;

        public Log4NetLogFactory()
        {
            // The named repository keeps this library's logging apart from the host application's
            // default log4net repository.
            repository = log4net.LogManager.CreateRepository(REPOSITORY_NAME);
            // The handler is attached before ConfigureAndWatch, so the initial configuration also
            // triggers the path rewrite, not just later file edits.
            repository.ConfigurationChanged += new log4net.Repository.LoggerRepositoryConfigurationChangedEventHandler(repository_ConfigurationChanged);
            log4net.Config.XmlConfigurator.ConfigureAndWatch(repository, new System.IO.FileInfo(System.IO.Path.Combine(GetDefaultLoggingFolder(), CONFIGURATION_FILE)));
        }

        void repository_ConfigurationChanged(object sender, EventArgs e)
        {
            var appenders = repository.GetAppenders().Where(appender => appender.Name == "user-log");
            string targetDirectory = GetDefaultLoggingFolder();

            foreach (var appender in appenders)
            {
                var fileAppender = appender as log4net.Appender.FileAppender;

                if (fileAppender != null)
                {
                    // Whatever path the config file gives, an assembly folder X yields
                    // X\Logs\DataAPILog.log.
                    fileAppender.File = System.IO.Path.Combine(targetDirectory, "Logs", "DataAPILog.log");
                    // ActivateOptions is needed for the new File value to take effect. The break
                    // then limits the rewrite to the first matching file appender.
                    fileAppender.ActivateOptions();
                    break;
                }
            }
        }

        public ILogger GetLogger(Type type)
        {
            return new Log4NetLogger(log4net.LogManager.GetLogger(repository.Name, type));


        }

        #region Private Methods

        /// <summary>
        /// Gets the default logging folder.
        /// </summary>
        /// <returns></returns>
        private static string GetDefaultLoggingFolder()
        {
            return System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }
        #endregion
    }
}
