using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using GatewayStandIn;
using SelvoRix;
using TurboVUi;
using Xunit;

/// <summary>
/// Dispatch consoles with gateway stand-ins on 127.0.0.1 (their log in Log), each test with its own
/// folders; what a test makes is disposed after it. The classes share the "Console" collection, so
/// they run one at a time: transmit (RadioTransmit) is one per process.
/// </summary>
public abstract class ConsoleTestBase : IDisposable
{
    protected static readonly User Unit1 = Gateway.ParseSubscriber("1001:Unit 1"), Unit2 = Gateway.ParseSubscriber("1002:Unit 2");
    protected readonly string dir = Path.Combine(Path.GetTempPath(), "console" + Guid.NewGuid().ToString("N"));
    readonly List<IDisposable> owned = new List<IDisposable>();
    readonly StringWriter log = new StringWriter();
    readonly TextWriter logWriter;

    protected ConsoleTestBase()
    {
        Directory.CreateDirectory(dir);
        RadioTransmit.DebounceTimeMs = 0;
        // The stand-ins write through the synchronized writer, which locks itself: Log takes the same lock.
        logWriter = TextWriter.Synchronized(log);
    }

    public void Dispose()
    {
        owned.Reverse();
        owned.ForEach(o => o.Dispose());
        try { Directory.Delete(dir, true); } catch (IOException) { }
    }

    protected T Own<T>(T o) where T : IDisposable
    {
        owned.Add(o);
        return o;
    }

    protected string Log
    {
        get { lock (logWriter) return log.ToString(); }
    }

    protected Gateway StandIn(int port = 0, string name = Gateway.Name)
    {
        return Own(new Gateway(port, "secret", new[] { Unit1, Unit2 }, logWriter, name));
    }

    protected static string At(int port)
    {
        return "127.0.0.1:" + port;
    }

    protected static GatewayConnectionSettings To(Gateway gateway)
    {
        return To(At(gateway.Port));
    }

    protected static GatewayConnectionSettings To(string address, string password = "secret", string secondary = "0.0.0.0")
    {
        return new GatewayConnectionSettings(address, secondary, password, new SharedProperties());
    }

    /// <summary>
    /// A console on these gateways with an archive and a licence for maxConnections (0: any).
    /// </summary>
    protected DispatchController Console(int maxConnections, System.Action<DispatchFileSettings> configure, params GatewayConnectionSettings[] gateways)
    {
        var settings = new DispatchFileSettings(Path.Combine(dir, "Dispatch.ndx")) { gateways = gateways.ToList() };
        settings.settings.HistoryLogging = new DBSettings { Enabled = true, Path = Path.Combine(dir, "archive") };
        if (configure != null) configure(settings);
        return Own(new DispatchController(settings, new DispatchLicenseSettings(false, maxConnections, false, 10, true, true, null), dir));
    }

    protected static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>The SMTP stand-in (SmtpServer.exe beside the tests) in this process on a free port, writing into the folder.</summary>
    protected static int SmtpStandIn(string mails)
    {
        int port = FreePort();
        MethodInfo main = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SmtpServer.exe")).GetType("SmtpServer.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
        new Thread(() => main.Invoke(null, new object[] { new[] { port.ToString(), mails } })) { IsBackground = true }.Start();
        return port;
    }

    protected static void Until(Func<bool> condition, int seconds = 20)
    {
        Assert.True(SpinWait.SpinUntil(condition, seconds * 1000));
    }
}
