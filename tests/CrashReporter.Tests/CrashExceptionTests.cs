/*
 * Runs CrashHost.exe under Mono, with a unique application string and a temporary home folder. It
 * then reads the logs folder beside the binaries, and the CrashReport folder under that home, to
 * check what the crash handlers wrote. The terminating case also finds the CrashReporter process
 * and its window, then dismisses it with xdotool. Tests in the "Port 25" collection run one at a
 * time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

// CrashHost.exe (CrashHost/) calls CrashException.Init and throws; it runs in the output folder beside CrashReporter.exe.
[Collection("Port 25")]
public class CrashExceptionTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own home folder.
    /// </summary>
    private readonly string home = Helpers.NewTempDir();
    /// <summary>
    /// A GUID makes the application string unique, so log text and process command lines can be
    /// matched to this run.
    /// </summary>
    private readonly string appInfo = "Host " + Guid.NewGuid().ToString("N");

    public void Dispose()
    {
        Helpers.KillMentioning(home, "Crash Report");
        Directory.Delete(home, true);
        // The logs folder is shared beside the binaries; deleting it means the next RunHost reads
        // only its own run's logs.
        if (Directory.Exists(Path.Combine(Helpers.Bin, "logs")))
            Directory.Delete(Path.Combine(Helpers.Bin, "logs"), true);
    }

    private string RunHost(string mode, int expectedExitCode)
    {
        // The application string is quoted so it arrives as args[0] despite its space; the mode,
        // if any, becomes args[1].
        using (Process host = Helpers.StartMono("CrashHost.exe", "\"" + appInfo + "\" " + mode, home))
        {
            Assert.True(host.WaitForExit(60000));
            // An unhandled exception from Main exits with 1; the ui mode returns normally with 0.
            Assert.Equal(expectedExitCode, host.ExitCode);
        }
        string logs = Path.Combine(Helpers.Bin, "logs");
        // Every log file's text is joined, so a test can search it without knowing the file names.
        return string.Concat(Directory.GetFiles(logs).Select(File.ReadAllText));
    }

    [Fact]
    public void TerminatingExceptionIsLoggedWritesReportAndStartsReporter()
    {
        string reportDir = Path.Combine(home, ".config", "CrashReport");
        using (MailServer server = new MailServer())
        {
            string log = RunHost("", 1);

            string exception = File.ReadAllText(Path.Combine(reportDir, "Exception.txt"));
            Assert.StartsWith("CurrentDomain_UnhandledException" + Environment.NewLine + "Message = outer " + appInfo, exception);
            // The inner exception is written after the outer one.
            Assert.True(exception.IndexOf("Message = outer") < exception.IndexOf("Message = inner " + appInfo));
            Assert.Contains("ERROR " + exception.TrimEnd(), log);
            Assert.Contains("==== SYSTEM:", File.ReadAllText(Path.Combine(reportDir, "Performance.txt")));

            // The reporter was started for this report, found the server and shows its dialog.
            string window = Helpers.WaitForWindows("Crash Report", 1)[0];
            Assert.Single(Helpers.ProcessesMentioning("CrashReporter.exe " + appInfo + " " + reportDir));
            Assert.True(File.Exists(Path.Combine(reportDir, "SystemInfo.txt")));
            // Escape is the dialog's cancel key. The reporter is not a child of this process: poll.
            Helpers.Xdotool("key", "--window", window, "Escape");
            // An empty match for the report folder shows the reporter has exited.
            Assert.True(Helpers.WaitUntil(() => Helpers.ProcessesMentioning(reportDir).Length == 0));
        }
    }

    [Fact]
    public void UiThreadExceptionIsLoggedButNotReported()
    {
        string log = RunHost("ui", 0);
        Assert.Contains("ERROR Application_ThreadException" + Environment.NewLine + "Message = ui crash " + appInfo, log);
        // A UI-thread exception is logged but writes no report folder.
        Assert.False(Directory.Exists(Path.Combine(home, ".config", "CrashReport")));
    }
}
