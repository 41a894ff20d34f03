/*
 * Exercises the service against a fresh temp folder holding one config with appender a logging to
 * a.log.
 */
using System.IO;
using Intel.DAL.Services.InternalLogging;
using Xunit;

/// <summary>
/// Runs the service on a log4net file in a new folder.
/// </summary>
public class ServiceInternalLoggingTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so each test gets its own folder.
    /// </summary>
    private readonly string folder = Directory.CreateTempSubdirectory().FullName;
    private readonly LoggerArchiveEvent archiveEvent = new();
    private readonly ServiceInternalLogging service;

    public ServiceInternalLoggingTests()
    {
        File.WriteAllText(folder + "/a.config", "<log4net><appender name=\"a\"><file value=\"a.log\"/></appender><root/></log4net>");
        service = new ServiceInternalLogging(folder, archiveEvent);
    }

    [Fact]
    public void EditSaveApplyLoadAndRefresh()
    {
        service.SetLevel("a.config", "root", "DEBUG");
        service.SaveConfig("debug");
        service.SetLevel("a.config", "root", "WARN");
        service.ApplyConfig();
        service.LoadConfig("debug");
        Assert.Equal("DEBUG", service.GetLevel("a.config", "root"));
        // a.config was written by ApplyConfig moments ago, so rereading it brings back WARN over
        // the loaded DEBUG.
        service.Refresh(60000);
        Assert.Equal("WARN", service.GetLevel("a.config", "root"));
        Assert.False(service.SetPort("a.config", "a", 0));
        Assert.Throws<AppenderNotFoundException>(() => service.GetPort("a.config", "b"));
    }

    [Fact]
    public void ArchiveAndClear()
    {
        // The log must exist, since LogFiles skips missing paths.
        File.WriteAllText(folder + "/a.log", "");
        string published = null;
        archiveEvent.Subscribe(path => published = path);
        // The handler captures the published path, which must equal the returned Logs1 path.
        Assert.Equal(service.ArchiveLogFiles("1"), published);
        Assert.True(File.Exists(published + "/a.log"));
        service.ClearLogFiles();
        Assert.False(File.Exists(folder + "/a.log"));
    }
}
