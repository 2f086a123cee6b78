using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using FileLogLib;
using SlimDirectSoundAudio;
using Xunit;

/// <summary>
/// Set-up shared by the tests, which run one class after the other: a temp folder for the logs and audio files
/// (removed at the end), the window handle the players need, and a 440 Hz tone to send.
/// </summary>
[CollectionDefinition("audio")]
public class AudioCollection : ICollectionFixture<TestAudio>
{
}

public class TestAudio : IDisposable
{
    public static readonly string Dir = Path.Combine(Path.GetTempPath(), "TurboVUiAudioLib.Tests." + Guid.NewGuid());

    public TestAudio()
    {
        Directory.CreateDirectory(Dir);
        FileLog.Path = Dir;
        // A test process has no main window; the stand-in sound card takes any non-zero handle.
        DSPlayer.WindowHandle = new IntPtr(1);
        // Mono runs each thread-pool wait registration on a worker of its own: have enough workers from the start.
        ThreadPool.SetMinThreads(32, 32);
    }

    public void Dispose()
    {
        FileLog.FlushAllFiles();
        Directory.Delete(Dir, true);
    }

    public static byte[] Tone(int bytes, int rate)
    {
        byte[] data = new byte[bytes];
        for (int i = 0; i < bytes / 2; i++)
            BitConverter.GetBytes((short)(8000 * Math.Sin(2 * Math.PI * 440 * i / rate))).CopyTo(data, i * 2);
        return data;
    }

}
