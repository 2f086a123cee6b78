/*
 * Runs DiskSpeedTest.exe under mono with each argument quoted, and checks its printed output for a
 * real folder, a missing folder, and no argument.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class SpeedTestProgramTests
{
    static string Run(params string[] args)
    {
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DiskSpeedTest.exe");
        var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")));
        info.UseShellExecute = false;
        info.RedirectStandardOutput = true;
        using (Process process = Process.Start(info)) {
            // Output is read to the end before waiting, so a full pipe cannot keep the program
            // from exiting.
            string output = process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(60000));
            return output;
        }
    }

    [Fact]
    public void ProgramMeasuresAFolderAndExplainsMistakes()
    {
        using (var archive = new Archive()) {
            string output = Run(archive.Root);
            // A positive operation count and a runtime beginning with 5, that is, a run of about
            // five seconds.
            Assert.Matches(@"Operations: [1-9]\d*\nRuntime \(secs\): 5\.", output);
            Assert.Contains("Directory does not exist.", Run(Path.Combine(archive.Root, "nowhere")));
        }
        Assert.Contains("usage: [path_to_test]", Run());
    }
}
