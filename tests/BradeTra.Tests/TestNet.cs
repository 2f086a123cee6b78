/*
 * Socket and byte helpers for the radio protocol tests: a free loopback UDP port, a radio socket
 * with a receive timeout, and hex-to-bytes parsing.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;

static class TestNet
{
    public static int FreeUdpPort()
    {
        // Binding to port 0 lets the OS pick a port; the probe is closed on return, so a service
        // can bind that port next.
        using (UdpClient probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            return ((IPEndPoint)probe.Client.LocalEndPoint).Port;
    }

    /// <summary>
    /// A radio's UDP socket on 127.0.0.1 with an ephemeral port.
    /// </summary>
    public static UdpClient Radio()
    {
        UdpClient radio = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        // A Receive with no datagram throws after 5 seconds instead of blocking the test forever.
        radio.Client.ReceiveTimeout = 5000;
        return radio;
    }

    public static byte[] Hex(string s)
    {
        string[] parts = s.Split(' ');
        byte[] b = new byte[parts.Length];
        // Each space-separated token is parsed as one base-16 byte.
        for (int i = 0; i < parts.Length; i++) b[i] = Convert.ToByte(parts[i], 16);
        return b;
    }
}
