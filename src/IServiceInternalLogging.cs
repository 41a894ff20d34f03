/*
 * Contract for controlling logging at run time. It covers loading, saving and applying named
 * configurations; listing logger files, loggers and appenders; and reading or changing levels,
 * appender settings, filters and log file handling. Most setters for appender settings return
 * bool, while the level, enable and appending setters return nothing.
 */
namespace Intel.DAL.Services.InternalLogging
{
    public interface IServiceInternalLogging
    {
        void LoadConfig(string configName);
        void SaveConfig(string configName);
        void ApplyConfig();
        string[] GetLoggerFileNames();
        string[] GetLoggerNames(string fileName);
        /// <summary>
        /// The appender list is narrowed by a type string as well as by the file name.
        /// </summary>
        string[] GetAppenderNames(string fileName, string type);
        string[] GetConfigNames();
        void SetLevel(string fileName, string loggerName, string level);
        string GetLevel(string fileName, string loggerName);
        void EnableLogging(string fileName);
        void DisableLogging(string fileName);
        bool IsLoggingEnabled(string fileName);

        bool IsAppending(string fileName, string appenderName);
        void SetAppending(string fileName, string appenderName, bool append);

        /// <summary>
        /// Rollback count and maximum size are passed and returned as strings, unlike the port,
        /// which is an int.
        /// </summary>
        string GetMaxRollbacks(string fileName, string appenderName);
        bool SetMaxRollbacks(string fileName, string appenderName, string backups);

        string GetMaxSize(string fileName, string appenderName);
        bool SetMaxSize(string fileName, string appenderName, string size);

        int GetPort(string fileName, string appenderName);
        bool SetPort(string fileName, string appenderName, int portNum);

        string GetAppenderLogfile(string fileName, string appenderName);
        bool SetAppenderLogfile(string fileName, string appenderName, string newFileName);

        /// <summary>
        /// The clearBeforeAdd flag decides whether existing filters are cleared before the new one
        /// is added. The last two string arguments are shared between filter types.
        /// </summary>
        bool AddFilters(string fileName, string appenderName, bool clearBeforeAdd, string type, string stringLevelOrMin, string maxOrRegex);
        string[] GetFilters(string fileName, string appenderName);

        bool IsAppenderEnabled(string fileName, string appenderName);
        void EnableAppender(string fileName, string appenderName, bool enable);

        string ArchiveLogFiles(string suffix);

        void ClearLogFiles();

        /// <summary>
        /// The argument is the time since the last reload, in milliseconds.
        /// </summary>
        void Refresh(int millisecondsSinceLastReload);
    }
}
