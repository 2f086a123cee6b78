/*
 * Tests CrashUploader in-process against the local SMTP server on port 25. With a server running,
 * the tests check the mail's subject and body, the sender line the server logs, and the encrypted
 * zip of the report files, and that the report folder is deleted afterwards. With no server, the
 * probe fails, Upload throws, and the files stay. XDG_CONFIG_HOME is a process-wide setting, so it
 * is moved to a fresh temp folder for each test and put back in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using CrashReporter;
using Xunit;

[Collection("Port 25")]
public class CrashUploaderTests : IDisposable
{
    private readonly string home = Helpers.NewTempDir();
    /// <summary>
    /// Kept so Dispose can restore it; otherwise later tests in the same process would see the
    /// deleted temp folder.
    /// </summary>
    private readonly string oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

    public CrashUploaderTests()
    {
        // Under Mono the ApplicationData folder, where the zip is made, follows XDG_CONFIG_HOME.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfigHome);
        // Recursive, because the zip is left beside the report folder inside this home.
        Directory.Delete(home, true);
    }

    [Fact]
    public void UploadMailsEncryptedReportAndDeletesFolder()
    {
        string report = Helpers.MakeReport(Path.Combine(home, "CrashReport"));
        using (MailServer server = new MailServer())
        {
            // The probe succeeds here only because the server was started just before it.
            Assert.True(CrashUploader.CanConnectToMailServer());
            new CrashUploader("Dispatch 4.2 crashed", "It stopped after login", report).Upload();

            string mail = server.WaitForMessage(1);
            Assert.Contains("Subject: Dispatch 4.2 crashed", mail);
            Assert.Contains("It stopped after login", mail);
            // The server's log shows that sender, recipient and authenticated user are one
            // account.
            Assert.Contains("FROM:<bugreports@crashreports.example> TO:<bugreports@crashreports.example> (auth user: bugreports@crashreports.example)", server.Output);
            Dictionary<string, string> files = server.ReadReportZip(1);
            // The SortedSet gives a fixed order, so the comparison does not depend on zip entry
            // order.
            Assert.Equal(new[] { "Exception.txt", "Performance.txt" }, new SortedSet<string>(files.Keys));
            Assert.Equal("Message = boom", files["Exception.txt"]);
            // The zip is made beside the report folder, not in it, and stays.
            Assert.True(File.Exists(Path.Combine(home, "CrashData.zip")));
        }
        Assert.False(Directory.Exists(report));
    }

    [Fact]
    public void WithServerDownProbeFailsAndFilesStay()
    {
        string report = Helpers.MakeReport(Path.Combine(home, "CrashReport"));
        // No server is started in this test, so nothing listens on port 25.
        Assert.False(CrashUploader.CanConnectToMailServer());
        Assert.Throws<SmtpException>(() => new CrashUploader("s", "b", report).Upload());
        // Both files written by MakeReport remain after the failed send.
        Assert.Equal(2, Directory.GetFiles(report).Length);
    }
}
