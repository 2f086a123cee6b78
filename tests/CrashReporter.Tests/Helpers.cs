using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Ionic.Zip;
using Xunit;

// Tests that use port 25, the programs or the X display run one at a time.
[CollectionDefinition("Port 25", DisableParallelization = true)]
public class Port25Collection
{
}

static class Helpers
{
    public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

    public static string NewTempDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "crashtest" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>Starts one of the built programs under mono in the output folder; with a home, HOME and APPDATA point there.</summary>
    public static Process StartMono(string exe, string args, string home, StringBuilder output = null)
    {
        ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, exe) + "\" " + args);
        psi.UseShellExecute = false;
        psi.WorkingDirectory = Bin;
        if (home != null)
        {
            psi.EnvironmentVariables["HOME"] = home;
            psi.EnvironmentVariables["APPDATA"] = home;
            psi.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
        }
        psi.RedirectStandardOutput = output != null;
        Process p = Process.Start(psi);
        if (output != null)
        {
            p.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            p.BeginOutputReadLine();
        }
        return p;
    }

    public static string Xdotool(params string[] args)
    {
        ProcessStartInfo psi = new ProcessStartInfo("xdotool", string.Join(" ", args.Select(a => "\"" + a + "\"")));
        psi.UseShellExecute = false;
        psi.RedirectStandardOutput = true;
        psi.RedirectStandardError = true;
        using (Process p = Process.Start(psi))
        {
            p.ErrorDataReceived += (s, e) => { };
            p.BeginErrorReadLine();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    /// <summary>Polls the condition for up to 60 s; returns whether it came true.</summary>
    public static bool WaitUntil(Func<bool> condition)
    {
        for (int i = 0; i < 300; i++)
        {
            if (condition())
                return true;
            Thread.Sleep(200);
        }
        return condition();
    }

    public static string[] Windows(string title)
    {
        return Xdotool("search", "--onlyvisible", "--name", "^" + title + "$").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>Waits until at least count shown windows have this title; returns them.</summary>
    public static string[] WaitForWindows(string title, int count)
    {
        Assert.True(WaitUntil(() => Windows(title).Length >= count), "no window " + title);
        return Windows(title);
    }

    /// <summary>Ids of the running processes whose command line contains text (the tests' unique temp folders).</summary>
    public static int[] ProcessesMentioning(string text)
    {
        List<int> pids = new List<int>();
        foreach (string dir in Directory.GetDirectories("/proc"))
        {
            int pid;
            if (!int.TryParse(Path.GetFileName(dir), out pid))
                continue;
            try
            {
                if (File.ReadAllText(Path.Combine(dir, "cmdline")).Replace('\0', ' ').Contains(text))
                    pids.Add(pid);
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }
        return pids.ToArray();
    }

    /// <summary>Ends the programs a test left running and waits until their windows are gone.</summary>
    public static void KillMentioning(string text, string title)
    {
        foreach (int pid in ProcessesMentioning(text))
        {
            try
            {
                using (Process p = Process.GetProcessById(pid))
                    p.Kill();
            }
            catch (ArgumentException) { }
            catch (InvalidOperationException) { }
        }
        WaitUntil(() => Windows(title).Length == 0);
    }

    public static string MakeReport(string dir)
    {
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "Exception.txt"), "Message = boom");
        File.WriteAllText(Path.Combine(dir, "Performance.txt"), "==== SYSTEM: CPU = 1%");
        return dir;
    }

    /// <summary>The entries of a report zip, each checked to be AES-256 encrypted, read with the uploader's password.</summary>
    public static Dictionary<string, string> ReadReportZip(string path)
    {
        Dictionary<string, string> files = new Dictionary<string, string>();
        using (ZipFile zip = ZipFile.Read(path))
        {
            foreach (ZipEntry entry in zip)
            {
                Assert.Equal(EncryptionAlgorithm.WinZipAes256, entry.Encryption);
                Assert.Throws<BadPasswordException>(() => entry.ExtractWithPassword(new MemoryStream(), "wrong"));
                MemoryStream content = new MemoryStream();
                entry.ExtractWithPassword(content, "<ZIP_PASSWORD>");
                files[entry.FileName] = Encoding.UTF8.GetString(content.ToArray());
            }
        }
        return files;
    }
}

/// <summary>The SMTP stand-in on 127.0.0.1:25, writing into a temp folder.</summary>
sealed class MailServer : IDisposable
{
    public readonly string Folder = Helpers.NewTempDir();
    private readonly StringBuilder output = new StringBuilder();
    private readonly Process process;

    public MailServer()
    {
        process = Helpers.StartMono("SmtpServer.exe", "25 \"" + Folder + "\"", null, output);
        Assert.True(Helpers.WaitUntil(() => Output.Contains("listening on 127.0.0.1:25")), Output);
    }

    public string Output
    {
        get { lock (output) return output.ToString(); }
    }

    /// <summary>The n-th message, once the stand-in has written it and its attachments.</summary>
    public string WaitForMessage(int n)
    {
        Assert.True(Helpers.WaitUntil(() => Output.Contains("message-" + n + ":")), Output);
        return File.ReadAllText(Path.Combine(Folder, "message-" + n + ".eml"));
    }

    public Dictionary<string, string> ReadReportZip(int n)
    {
        return Helpers.ReadReportZip(Path.Combine(Folder, "message-" + n, "CrashData.zip"));
    }

    public void Dispose()
    {
        process.Kill();
        process.WaitForExit();
        process.Dispose();
        Directory.Delete(Folder, true);
    }
}
