/*
 * Holds every *.config file of a folder as an XDocument keyed by file name and edits the log4net
 * sections in memory. ApplyConfig writes all documents back into the folder. SaveConfig writes
 * them to a named subfolder of Configs, which LoadConfig reads back over the current set. Refresh
 * rereads only recently changed files. Validating setters return false and change nothing when
 * their check fails, while an unknown logger or appender throws. Log archiving and clearing use
 * the file paths named in the loaded documents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Intel.DAL.Services.InternalLogging
{
    /// <summary>
    /// Edits a folder's log4net files in memory until ApplyConfig writes them back.
    /// </summary>
    public class ServiceInternalLogging(string folder, LoggerArchiveEvent archiveEvent) : IServiceInternalLogging
    {
        /// <summary>
        /// Keyed by bare file name. It is filled from the folder at construction, then changed by
        /// LoadConfig, Refresh and every setter.
        /// </summary>
        private readonly Dictionary<string, XDocument> files = Read(new(), folder);

        private string Configs => Path.Combine(folder, "Configs");

        /// <summary>
        /// Same-named documents are replaced and new ones are added; files missing from the saved
        /// config keep their current content.
        /// </summary>
        public void LoadConfig(string configName) => Read(files, Path.Combine(Configs, configName));

        public void SaveConfig(string configName) => Write(Directory.CreateDirectory(Path.Combine(Configs, configName)).FullName);

        public void ApplyConfig() => Write(folder);

        public string[] GetLoggerFileNames() => files.Keys.ToArray();

        /// <summary>
        /// Only direct children of log4net count; the unnamed root element is reported as "root",
        /// which is the name Logger maps back to it.
        /// </summary>
        public string[] GetLoggerNames(string fileName) => Log4net(fileName).Elements().Where(e => e.Name == "root" || e.Name == "logger").Select(e => (string)e.Attribute("name") ?? "root").ToArray();

        public string[] GetAppenderNames(string fileName, string type) => Log4net(fileName).Elements("appender").Where(a => (string)a.Attribute("type") == type).Select(a => (string)a.Attribute("name")).ToArray();

        public string[] GetConfigNames() => Directory.CreateDirectory(Configs).GetDirectories().Select(d => d.Name).ToArray();

        public void SetLevel(string fileName, string loggerName, string level) => Set(Logger(fileName, loggerName), "level", level);

        public string GetLevel(string fileName, string loggerName) => Get(Logger(fileName, loggerName), "level");

        /// <summary>
        /// This threshold is an attribute of the log4net element, unlike the appender threshold
        /// child element; a missing attribute reads as enabled.
        /// </summary>
        public void EnableLogging(string fileName) => Log4net(fileName).SetAttributeValue("threshold", "ALL");

        public void DisableLogging(string fileName) => Log4net(fileName).SetAttributeValue("threshold", "OFF");

        public bool IsLoggingEnabled(string fileName) => (string)Log4net(fileName).Attribute("threshold") != "OFF";

        public bool IsAppending(string fileName, string appenderName) => Get(Appender(fileName, appenderName), "appendToFile") != "false";

        public void SetAppending(string fileName, string appenderName, bool append) => Set(Appender(fileName, appenderName), "appendToFile", append ? "true" : "false");

        public string GetMaxRollbacks(string fileName, string appenderName) => Get(Appender(fileName, appenderName), "maxSizeRollBackups");

        /// <summary>
        /// The check runs before the appender lookup, so bad input returns false even for an
        /// unknown appender.
        /// </summary>
        public bool SetMaxRollbacks(string fileName, string appenderName, string backups) => int.TryParse(backups, out _) && Set(Appender(fileName, appenderName), "maxSizeRollBackups", backups);

        public string GetMaxSize(string fileName, string appenderName) => Get(Appender(fileName, appenderName), "maximumFileSize");

        /// <summary>
        /// E.g. "10MB" or "500" pass; "10 MB" and "10mb" fail.
        /// </summary>
        public bool SetMaxSize(string fileName, string appenderName, string size) => Regex.IsMatch(size, @"^\d+(KB|MB|GB)?$") && Set(Appender(fileName, appenderName), "maximumFileSize", size);

        public int GetPort(string fileName, string appenderName) => int.Parse(Get(Appender(fileName, appenderName), "remotePort") ?? "0");

        /// <summary>
        /// Accepts 1 to 65535; 0 fails.
        /// </summary>
        public bool SetPort(string fileName, string appenderName, int portNum) => portNum is >= 1 and <= IPEndPoint.MaxPort && Set(Appender(fileName, appenderName), "remotePort", portNum.ToString());

        public string GetAppenderLogfile(string fileName, string appenderName) => Get(Appender(fileName, appenderName), "file");

        public bool SetAppenderLogfile(string fileName, string appenderName, string newFileName) => !string.IsNullOrEmpty(newFileName) && Set(Appender(fileName, appenderName), "file", newFileName);

        public bool AddFilters(string fileName, string appenderName, bool clearBeforeAdd, string type, string stringLevelOrMin, string maxOrRegex)
        {
            var appender = Appender(fileName, appenderName);
            // The appender lookup comes first, so an unknown appender throws even when type is
            // empty.
            if (string.IsNullOrEmpty(type))
            {
                return false;
            }
            if (clearBeforeAdd)
            {
                appender.Elements("filter").Remove();
            }
            // Child names follow the type suffix. With one name, Zip drops maxOrRegex, and a null
            // value gives no child; e.g. LevelRangeFilter with "INFO" and null adds only levelMin.
            var names = type.EndsWith("LevelRangeFilter") ? new[] { "levelMin", "levelMax" }
                : type.EndsWith("LevelMatchFilter") ? new[] { "levelToMatch" } : new[] { "stringToMatch", "regexToMatch" };
            appender.Add(new XElement("filter", new XAttribute("type", type),
                names.Zip(new[] { stringLevelOrMin, maxOrRegex }, (name, value) => value == null ? null : new XElement(name, new XAttribute("value", value)))));
            return true;
        }

        public string[] GetFilters(string fileName, string appenderName) => Appender(fileName, appenderName).Elements("filter").Select(f => f.ToString(SaveOptions.DisableFormatting)).ToArray();

        public bool IsAppenderEnabled(string fileName, string appenderName) => Get(Appender(fileName, appenderName), "threshold") != "OFF";

        public void EnableAppender(string fileName, string appenderName, bool enable) => Set(Appender(fileName, appenderName), "threshold", enable ? "ALL" : "OFF");

        public string ArchiveLogFiles(string suffix)
        {
            // E.g. suffix "1" gives folder/Logs1; copies overwrite same-named files there.
            var archive = Directory.CreateDirectory(Path.Combine(folder, "Logs" + suffix)).FullName;
            Array.ForEach(LogFiles(), file => File.Copy(file, Path.Combine(archive, Path.GetFileName(file)), true));
            archiveEvent.Publish(archive);
            return archive;
        }

        public void ClearLogFiles() => Array.ForEach(LogFiles(), File.Delete);

        /// <summary>
        /// E.g. 60000 reloads only configs written in the past minute, discarding in-memory edits
        /// to them.
        /// </summary>
        public void Refresh(int millisecondsSinceLastReload) => Read(files, folder, DateTime.UtcNow.AddMilliseconds(-millisecondsSinceLastReload));

        /// <summary>
        /// The root element itself counts as a descendant; an unloaded file name or a document with
        /// no log4net element throws.
        /// </summary>
        private XElement Log4net(string fileName) => files[fileName].Descendants("log4net").First();

        private XElement Logger(string fileName, string loggerName) => (loggerName == "root" ? Log4net(fileName).Element("root")
            : Log4net(fileName).Elements("logger").FirstOrDefault(l => (string)l.Attribute("name") == loggerName)) ?? throw new LoggerNotFoundException(loggerName);

        private XElement Appender(string fileName, string appenderName) => Log4net(fileName).Elements("appender").FirstOrDefault(a => (string)a.Attribute("name") == appenderName)
            ?? throw new AppenderNotFoundException(appenderName);

        private static string Get(XElement parent, string name) => (string)parent.Element(name)?.Attribute("value");

        /// <summary>
        /// Removes the first same-named child and appends a new one; returning true lets validating
        /// setters chain it after their check.
        /// </summary>
        private static bool Set(XElement parent, string name, string value)
        {
            parent.Element(name)?.Remove();
            parent.Add(new XElement(name, new XAttribute("value", value)));
            return true;
        }

        private static Dictionary<string, XDocument> Read(Dictionary<string, XDocument> files, string directory, DateTime sinceUtc = default)
        {
            // The default sinceUtc, DateTime.MinValue, admits every file; existing entries are
            // overwritten.
            Directory.GetFiles(directory, "*.config").Where(path => File.GetLastWriteTimeUtc(path) >= sinceUtc).ToList().ForEach(path => files[Path.GetFileName(path)] = XDocument.Load(path));
            return files;
        }

        private void Write(string directory) => files.ToList().ForEach(file => file.Value.Save(Path.Combine(directory, file.Key)));

        /// <summary>
        /// Takes every file element in any loaded document, resolves it against the folder and
        /// keeps only files that exist.
        /// </summary>
        private string[] LogFiles() => files.Values.SelectMany(d => d.Descendants("file")).Select(f => Path.Combine(folder, (string)f.Attribute("value"))).Where(File.Exists).ToArray();
    }
}
