using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

// CrashReporter.exe as CrashException starts it: subject and report folder as arguments, a new user's HOME.
[Collection("Port 25")]
public class CrashReporterProgramTests : IDisposable
{
    private readonly string home = Helpers.NewTempDir();
    private readonly string reportDir;

    public CrashReporterProgramTests()
    {
        reportDir = Helpers.MakeReport(Path.Combine(home, ".config", "CrashReport"));
    }

    public void Dispose()
    {
        Helpers.KillMentioning(home, "Crash Report");
        Directory.Delete(home, true);
    }

    private Process StartReporter()
    {
        return Helpers.StartMono("CrashReporter.exe", "\"Dispatch 4.2\" \"" + reportDir + "\"", home);
    }

    [Fact]
    public void DialogSendsDescriptionAndReportToServer()
    {
        using (MailServer server = new MailServer())
        using (Process reporter = StartReporter())
        {
            string window = Helpers.WaitForWindows("Crash Report", 1)[0];
            // Keys sent with --window arrive without Shift: lower case only.
            Helpers.Xdotool("type", "--window", window, "--delay", "20", "pressed send twice");
            // The description box has the focus; two Tabs reach the Send button.
            Helpers.Xdotool("key", "--window", window, "Tab", "Tab", "space");

            string mail = server.WaitForMessage(1);
            Assert.Contains("Subject: Dispatch 4.2", mail);
            Assert.Contains("\r\n\r\npressed send twice\r\n", mail);
            Dictionary<string, string> files = server.ReadReportZip(1);
            Assert.Equal("Message = boom", files["Exception.txt"]);
            Assert.Contains("ProcessorCount = " + Environment.ProcessorCount, files["SystemInfo.txt"]);

            // The message box telling that the report was sent; Return closes it and the program ends.
            Helpers.WaitForWindows("Crash Report", 2);
            Helpers.Xdotool("key", "--window", window, "Return");
            Assert.True(reporter.WaitForExit(15000));
        }
        Assert.False(Directory.Exists(reportDir));
    }

    [Fact]
    public void FailedSendIsToldAndFilesStay()
    {
        Process reporter;
        string window;
        using (new MailServer())
        {
            reporter = StartReporter();
            window = Helpers.WaitForWindows("Crash Report", 1)[0];
        }
        using (reporter)
        {
            // The server is gone when Send is pressed: a message box tells so, then the dialog stays.
            Helpers.Xdotool("key", "--window", window, "Tab", "Tab", "space");
            Helpers.WaitForWindows("Crash Report", 2);
            Helpers.Xdotool("key", "--window", window, "Return");
            Assert.True(Helpers.WaitUntil(() => Helpers.Windows("Crash Report").Length == 1));
            Assert.False(reporter.HasExited);
            // Without a window manager the dialog takes keys again once it is given the X focus.
            Helpers.Xdotool("windowfocus", "--sync", window);
            Helpers.Xdotool("key", "--window", window, "Escape");
            Assert.True(reporter.WaitForExit(15000));
        }
        Assert.Equal(3, Directory.GetFiles(reportDir).Length);
    }

    [Fact]
    public void WithoutServerExitsWithoutDialog()
    {
        using (Process reporter = StartReporter())
        {
            Assert.True(reporter.WaitForExit(15000));
            Assert.Equal(0, reporter.ExitCode);
        }
        Assert.Equal("", Helpers.Xdotool("search", "--onlyvisible", "--name", "^Crash Report$"));
        Assert.Equal(2, Directory.GetFiles(reportDir).Length);
    }
}
