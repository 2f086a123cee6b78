using System;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Threading;
namespace MototrboProtocols
{
	/// <summary>
	/// Wraps a raw IPv4 socket bound to Port: sends hand-built IP/UDP packets carrying a DSCP value
	/// and raises events for UDP payloads sent to Port and for ICMP messages.
	/// </summary>
	public class MotoTrboPriorityDataSocket : IDisposable
	{
		public event OnPrioritySocketReceiveDataDel OnReceiveData;
		public event ICMPHeaderReceivedHandler ICMPHeaderReceived;

		Socket socket;
		AsyncSocket.AsyncSocketOp recvAsyncOp;
		/// <summary>
		/// Raw sockets need root on Unix and Mono has no ReceiveMessageFromAsync, so there the
		/// socket is a plain UDP socket on Port: the kernel builds the IP/UDP headers, the TOS byte
		/// is set per send, and no ICMP messages are seen.
		/// </summary>
		static readonly bool udpOnly = Environment.OSVersion.Platform == PlatformID.Unix;
		int bufferSize;
		public MotoTrboPriorityDataSocket(int port)
			: this(port, 65000)
		{
		}
		readonly object connectTimerLock = new object();
		System.Timers.Timer reconnectTimer = new System.Timers.Timer();
		public MotoTrboPriorityDataSocket(int port, int bufferSize)
		{
			this.Port = port;
			this.bufferSize = bufferSize;
			// Runs the first connect attempt synchronously, so a socket may already be open when
			// the constructor returns; after that the timer retries every 5 seconds while socket
			// is null.
			this.reconnectTimer_Tick(null, null);
			reconnectTimer.Interval = 5000;
			reconnectTimer.Elapsed += reconnectTimer_Tick;
			reconnectTimer.Start();
		}
		public int Port { get; private set; }
		IPAddress source;
		public IPAddress Source
		{
			get { return source; }
			set
			{
				// recvAsyncOp is null until a bind succeeds; the lock keeps a rebind from running
				// meanwhile, and a receive started later reads the new Source.
				lock (this.connectTimerLock)
				{
					if (this.recvAsyncOp != null) this.recvAsyncOp.Stop();
					this.source = value;
					if (this.recvAsyncOp != null) this.recvAsyncOp.Start();
				}
			}
		}
		private void reconnectTimer_Tick(object sender, System.Timers.ElapsedEventArgs e)
		{
			// A zero timeout means a tick that overlaps a connect still in progress is skipped
			// rather than queued behind it.
			bool locked = Monitor.TryEnter(connectTimerLock, TimeSpan.FromSeconds(0));
			if (locked)
			{
				try
				{
					// Reconnect only happens once socket becomes null: CleanupSocket (after a
					// receive error) and a failed Send clear it.
					if (this.socket == null)
					{
						this.TryReconnect();
					}
				}
				finally
				{
					Monitor.Exit(connectTimerLock);
				}
			}
		}
		private void TryReconnect()
		{
			Socket newSocket = TryConnnect();
			if (newSocket != null)
			{
				try
				{
					this.Init(newSocket, bufferSize);
				}
				catch (Exception ex)
				{
					Console.WriteLine("UDPAsyncSocket error initializing: port=" + this.Port + ",   " + ex.ToString());
				}
			}
		}

		private void Init(Socket socket, int bufferSize)
		{
			// Tears down any previous socket and receive operation before installing the new ones,
			// so handlers are never attached to two receive operations at once.
			CleanupSocket();
			this.socket = socket;

			this.recvAsyncOp = new AsyncSocket.AsyncSocketOp(bufferSize);
			this.recvAsyncOp.OnAsyncOpAction += this.recvAsyncOp_OnAsyncOpAction;
			this.recvAsyncOp.OnAsyncOpActionComplete += this.recvAsyncOp_OnAsyncOpActionComplete;
			this.recvAsyncOp.DebugStr = "Recv";
			recvAsyncOp.Start();
		}

		private Socket TryConnnect()
		{
			//Create the listening socket...
			Socket socket = udpOnly ? new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp)
				: new Socket(AddressFamily.InterNetwork, SocketType.Raw,    ProtocolType.IP);
			// PacketInformation is needed because ReceiveMessageFromAsync reports packet
			// information for each received message.
			socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.PacketInformation, true);
			if (!udpOnly) socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AcceptConnection, 1);
			IPEndPoint ipLocal = new IPEndPoint(IPAddress.Any, this.Port);
			//Bind to local IP Address...
			
			try
			{
				socket.Bind(ipLocal);
				Console.WriteLine("UDPAsyncSocket Connecting: " + ipLocal);
				return socket;
			}
			catch (Exception)
			{
				// An unbound socket is only closed: Shutdown would throw, as it is not connected.
				socket.Close();
				socket = null;
				return null;
			}
		}

		private void CleanupSocket()
		{
			var s = this.socket;
			try
			{
				if (s != null)
				{
					// Throws on a socket that is not connected, as a bound UDP or raw socket is;
					// the handle is released either way.
					s.Shutdown(SocketShutdown.Both);
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				if (s != null) s.Close();
			}
			this.socket = null;

			var prev_recvAsyncOp = this.recvAsyncOp;
			if (prev_recvAsyncOp != null)
			{
				prev_recvAsyncOp.OnAsyncOpAction -= this.recvAsyncOp_OnAsyncOpAction;
				prev_recvAsyncOp.OnAsyncOpActionComplete -= this.recvAsyncOp_OnAsyncOpActionComplete;
				prev_recvAsyncOp.Dispose();
			}
		}

		private void recvAsyncOp_OnAsyncOpAction(SocketAsyncEventArgs eventArgs, ref bool willRaiseEvent, ref bool wasOpPerformed)
		{
			try
			{
				// Receiving starts when the socket is bound, before Source can be set, so a null
				// Source takes the any-address; the endpoint only gives the address family.
				eventArgs.RemoteEndPoint = new IPEndPoint(this.Source ?? IPAddress.Any, this.Port);
				willRaiseEvent = udpOnly ? this.socket.ReceiveFromAsync(eventArgs) : this.socket.ReceiveMessageFromAsync(eventArgs);
				wasOpPerformed = true;
			}
			catch (Exception ex)
			{
				OnSocketException(ex);
			}
		}
		private void OnSocketException(Exception ex)
		{
			FileLogLib.FileLog.Error("Socket Exception: " + ex.Message);
			CleanupSocket();
		}
		private void OnSocketError(SocketError error, int bytesTransferred)
		{
			FileLogLib.FileLog.Error("Socket returned Error: " + error + ",  BytesTransferred = " + bytesTransferred);
			CleanupSocket();
		}
		
		private void recvAsyncOp_OnAsyncOpActionComplete(SocketAsyncEventArgs eventArgs)
		{
			if (eventArgs.SocketError == SocketError.Success)
			{
				// Copies only the bytes received, because the shared buffer still holds bytes from
				// earlier, longer packets.
				byte[] receivedData = new byte[eventArgs.BytesTransferred];
				Buffer.BlockCopy(eventArgs.Buffer, 0, receivedData, 0, receivedData.Length);
				try
				{
					if (udpOnly)
					{
						// The UDP socket hands over the payload alone.
						if (OnReceiveData != null)
						{
							OnReceiveData(this, receivedData, (IPEndPoint)eventArgs.RemoteEndPoint, null);
						}
					}
					else if (OnReceiveData != null)
					{
							IPHeader ip_header = null;
							int payload_len = 0;
							try
							{
								// The raw socket hands over the whole IP packet; parse failures
								// are swallowed so a malformed packet is simply dropped.
								ip_header = IPHeader.Parse(receivedData, out payload_len);
							}
							catch
							{}
							if (ip_header != null)
							{
									// payload_len is the IP header length, IHL times 4, so a
									// standard 20 byte header leaves the UDP header plus data.
									byte[] payload = new byte[receivedData.Length - payload_len];
									Array.Copy(receivedData, payload_len, payload, 0, payload.Length);

									if (ip_header.Protocol == ProtocolType.Udp)
									{
										UDPHeader orig_header = null;
										int payload_len2 = 0;
										try
										{
											orig_header = UDPHeader.Parse(payload, out payload_len2);
										}
										catch { }
										// Every UDP datagram reaching the host arrives here, so
										// only those whose destination port equals Port are passed
										// on.
										if (orig_header != null && orig_header.DstPort == this.Port)
										{
											byte[] curr_payload = new byte[payload.Length - payload_len2];
											Array.Copy(payload, payload_len2, curr_payload, 0, curr_payload.Length);
											OnReceiveData(this, curr_payload, (IPEndPoint)eventArgs.RemoteEndPoint, null);
										}
									}
									else if (ip_header.Protocol == ProtocolType.Icmp)
									{
										ICMPHeader icmp_header = null;
										int payload_len2 = 0;
										try
										{
											icmp_header = ICMPHeader.Parse(payload, out payload_len2);
										}
										catch { }
										if (icmp_header != null)
										{
											byte[] curr_payload = new byte[payload.Length - payload_len2];
											Array.Copy(payload, payload_len2, curr_payload, 0, curr_payload.Length);
											if (ICMPHeaderReceived != null)
											{
												ICMPHeaderReceived(this, icmp_header, curr_payload, (IPEndPoint)eventArgs.RemoteEndPoint);
											}
										}
									}
							}
					}
				}
				catch
				{
				}
			}
			else
			{
				// Any failed receive closes the socket and clears the field, so the timer reopens
				// it.
				OnSocketError(eventArgs.SocketError, eventArgs.BytesTransferred);
			}
		}
		public void Send(byte[] data, TypeOfService service, IPEndPoint dst)
		{
			var iph = new MototrboProtocols.IPHeader()
			{
				Protocol = ProtocolType.Udp,
				SrcIP = this.Source,
				DstIP = dst.Address,
				TimeToLive = 128,
				// DSCP is the upper six bits of the TOS byte that the service value gives.
				DSCP = (byte)((byte)service >> 2)
			};
			var udph = new MototrboProtocols.UDPHeader()
			{
				SourcePort = (ushort)this.Port,
				DstPort = (ushort)dst.Port,
				SrcAddress = this.Source,
				DstAddress = dst.Address
			};
			byte[] udpdata = udph.GetBytes(data);
			byte[] ipdata = iph.GetBytes(udpdata);
			try
			{
				if (udpOnly)
				{
					// The TOS byte of the header built above carries the DSCP value.
					this.socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.TypeOfService, (int)ipdata[1]);
					this.socket.SendTo(data, SocketFlags.None, dst);
				}
				else
				{
					this.socket.SendTo(ipdata, SocketFlags.None, dst);
				}
			}
			catch (Exception ex)
			{
				// Clearing the field lets the next timer tick rebuild the socket; the exception is
				// still rethrown to the caller.
				this.socket = null;
				throw ex;
			}
		}
		public void Dispose()
		{
			// Stopped first: the receive that the close ends clears the field, and a tick would
			// then bind the port again.
			reconnectTimer.Stop();
			if (socket != null)
			{
				socket.Dispose();
			}
		}
	}
}
