using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Collections;
namespace MototrboProtocols
{
	//IP Header is defined by  RFC 791: https://tools.ietf.org/html/rfc791
	//with Notes from RFC 1349: https://tools.ietf.org/html/rfc1349
	public class IPHeader
	{
		//Integer (4 bits) 4
		//Version (VERS). The Version field indicates the format of the internet header.
		public byte Version { get; set; }
		//Integer (4 bits)
		//Internet Header Length. Length of internet header in 32 bit words, and thus pointing to the beginning of the data
		public byte IPHeaderLengthInInts { get; set; }

		//Integer (6 bits)
		//DSCP	Differentiated Services Code Point. Originally intended to be the Type of Service (ToS) field, it has been replaced to carry differentiated services.
		public byte DSCP { get; set; }
		//ECN	Explicit Congestion Notification. Allows end-to-end notification of network congestion without dropping packets.
		
		public byte ECN { get; set; }
		//Total Length	16	Entire packet size in bytes, including header and data. 
		public ushort TotalLength { get; set; }
		//Identification	16	Identification field is primarily used for uniquely identifying fragments of an original IP packet.
		public ushort ID { get; set; }
		//Flags	3	
		//bit 0: Reserved; must be zero.
		//bit 1: Don't Fragment (DF)
		//bit 2: More Fragments (MF)
		public byte Flags { get; set; }
		//Fragment Offset	13	
		//Fragment offset field, measured in units of eight-byte blocks (64 bits)
		public ushort FragmentOffset { get; set; }
		//Time To Live	8	Limits a datagram's lifetime to prevent network failure in the event of a routing loop. It is specified in seconds but time intervals less than 1 second are rounded up to 1. In practice, the field has become a hop count—when the datagram arrives at a router, the router decrements the TTL field by one.
		public byte TimeToLive { get; set; }
		//Protocol	8	Defines the protocol used in the data portion of the IP datagram.
		//The Protocol field is used to indicate the next level protocol encapsulated in the payload of the datagram.
		public ProtocolType Protocol { get; set; }
		//Header Checksum	16	
		//The 16 bit checksum field is the 16 bit one's complement of the one's complement sum of all 16 bit words in the header. For computing the checksum, the checksum field is assumed to be zero.
		ushort HeaderChecksum { get; set; }
		//Source address	32	IPv4 address of the sender of the packet.
		public IPAddress SrcIP { get; set; }
		//Destination address	32	IPv4 address of the receiver of the packet.
		public IPAddress DstIP { get; set; }
		/// <summary>
		/// Defaults describe a plain IPv4 header with no options: IHL 5, that is 20 bytes.
		/// </summary>
		public IPHeader()
		{
			this.Version = 4;
			this.IPHeaderLengthInInts = 5;
			this.TimeToLive = 128;
		}
		public static IPHeader Parse(byte[] bytes, out int bytesRead)
		{
			var ih = new IPHeader();
			// ReadBits counts bits from the least significant end, so index 4 for 4 bits gives the
			// high nibble, the version.
			ih.Version = ih.ReadBits(bytes[0], 4, 4);
			ih.IPHeaderLengthInInts = ih.ReadBits(bytes[0], 0, 4);
			ih.ECN = ih.ReadBits(bytes[1], 0, 2);
			ih.DSCP = ih.ReadBits(bytes[1], 2, 6);
			// Multi-byte fields are big-endian on the wire; reversing the bytes suits BitConverter
			// only on little-endian hosts.
			ih.TotalLength = BitConverter.ToUInt16(bytes.Skip(2).Take(2).Reverse().ToArray(), 0);
			ih.ID = BitConverter.ToUInt16(bytes.Skip(4).Take(2).Reverse().ToArray(), 0);
			ih.Flags = ih.ReadBits(bytes[6], 5, 3);
			ih.FragmentOffset =
				BitConverter.ToUInt16( new byte[]{bytes[7], ih.ReadBits(bytes[6], 0, 5) }, 0);

			ih.TimeToLive = bytes[8];
			ih.Protocol = (ProtocolType)bytes[9];
			ih.HeaderChecksum = BitConverter.ToUInt16(new byte[] { bytes[11], bytes[10] }, 0);
			ih.SrcIP = new IPAddress(bytes.Skip(12).Take(4).ToArray());
			ih.DstIP = new IPAddress(bytes.Skip(16).Take(4).ToArray());

			// Options are skipped by using IHL; for example, IHL 6 gives 24 bytes before the
			// payload.
			bytesRead = ih.IPHeaderLengthInInts * 4;
			return ih;
		}
		public byte[] GetBytes(byte[] payload)
		{ 
			if (SrcIP == null) throw new ArgumentNullException("SrcIP");
			
			if (DstIP == null) throw new ArgumentNullException("DstIP");
			List<byte> bytes = new List<byte>();
			// ExtractBits fills from bit 0 upward: the 4 low bits of IHL come first and the
			// version fills the high nibble, e.g. 4 and 5 give 0x45.
			var b0 = ExtractBits(new int[]{1, 0},new int[]{4,4}, this.Version, this.IPHeaderLengthInInts );
			var b1 = ExtractBits(new int[] { 1, 0 }, new int[] { 2, 6 },(byte)(this.DSCP), this.ECN);
			// Total length counts header plus payload; the ushort cast wraps silently above 65535
			// bytes.
			TotalLength = (ushort)(this.IPHeaderLengthInInts*4+payload.Length);
			var b2_3 = GetBytes(this.TotalLength);
			var b4_5 = GetBytes(this.ID);
			var b6_7 = GetBytes(this.FragmentOffset);
			var b6 = ExtractBits(new int[] { 1, 0 }, new int[] { 5, 3 },this.Flags, b6_7[0] );

			byte b8 = this.TimeToLive;
			byte b9 = (byte)this.Protocol;

			var srcip = this.SrcIP.GetAddressBytes();
			var dstip = this.DstIP.GetAddressBytes();
			
			bytes.Add(b0);
			bytes.Add(b1);
			bytes.AddRange(b2_3);
			bytes.AddRange(b4_5);
			bytes.Add(b6);
			bytes.Add(b6_7[1]);
			bytes.Add(b8);
			bytes.Add(b9);
			int cheksumStartIndex = bytes.Count;//starts at 10..
			// The checksum field must be zero while the sum is computed, then it is overwritten at
			// offset 10.
			bytes.AddRange(new byte[2]);
			bytes.AddRange(srcip);
			bytes.AddRange(dstip);
			// The sum covers only the 20 header bytes; the payload is appended after the checksum
			// is written.
			ComputeChecksum(bytes);

			var checksum_bytes = GetBytes(this.HeaderChecksum);
			for (int i = 0; i < 2; i++)
			{
				bytes[cheksumStartIndex + i] = checksum_bytes[i];
			}
			bytes.AddRange(payload);
			return bytes.ToArray();
		}
		private void ComputeChecksum(IEnumerable<byte> value)
		{
			var IpHeader = value.ToArray();
			int nLeft = IpHeader.Length;
			int i = 0;
			uint sum = 0;

			// First, add as many 16-bit words as we can
			UInt32 word16 = 0;
			while (nLeft > 1)
			{
				// This operation is endian specific. The header fields 
				// should be converted to network byte order (big-endian)
				// before doing this.
				word16 = (uint)((IpHeader[i] << 8) + (IpHeader[i + 1]));
				sum += word16;

				// Folds the carry back into the low 16 bits on each step, which is one's
				// complement addition.
				if ((sum & 0xFFFF0000) > 0)
				{
					// if high order bit set, fold
					sum = sum & 0xFFFF;
					sum++;
				}
				i = i + 2;
				nLeft = nLeft - 2;
			}

			// Then, if there's a byte left over, handle that
			if (nLeft > 0)
			{
				sum = sum + (UInt32)(IpHeader[i] << 8);
				if ((sum & 0xFFFF0000) > 0)
				{
					sum = sum & 0xFFFF;
					sum++;
				}
			}

			// Then, take the ones-complement of sum
			sum = ~sum;

			sum &= 0x0000FFFF;

			// Checksum field in the IP header is 16-bits
			this.HeaderChecksum = (UInt16)sum;
		}
		byte[] GetBytes(uint value)
		{
			var bytes = BitConverter.GetBytes(value);
			if (BitConverter.IsLittleEndian)
			{
				bytes = bytes.Reverse().ToArray();
			}
			return bytes;
		}
		byte[] GetBytes(ushort value)
		{
			var bytes = BitConverter.GetBytes(value);
			if (BitConverter.IsLittleEndian)
			{
				bytes = bytes.Reverse().ToArray();
			}
			return bytes;
		}

		/// <summary>
		/// BitArray indexes bit 0 as the least significant bit of the byte.
		/// </summary>
		byte ReadBits(byte b, int startIndex, int bitsToRead)
		{
			BitArray ba = new BitArray(new byte[] { b });
			byte value = 0;
			int endIndex = startIndex+bitsToRead;
			for(int i=startIndex;i<endIndex;i++)
			{
				int bp = i-startIndex;
				if(ba[i])
				{
					value |= (byte)(1<<bp);
				}
			}
			return value;
		}

		/// <summary>
		/// Concatenates bit ranges from the listed argument bytes, low bits first, into one output
		/// byte; the counts should total 8.
		/// </summary>
		byte ExtractBits(int[] byteIndicesToCopy, int[] bitsToCopy,  params byte[] args)
		{
			BitArray ba = new BitArray(args);
			byte b = 0;
			int dest_bp = 0;
			for (int i = 0; i < byteIndicesToCopy.Length; i++)
			{
				int copy_bit_count = bitsToCopy[i];
				int idx = byteIndicesToCopy[i]*8;
				for (int j = 0; j < copy_bit_count; j++)
				{
					bool v = ba.Get(idx);
					if (v)
					{
						b |= (byte)(1 << dest_bp);
					}
					idx++;
					dest_bp++;
				}
			}
			return b;
		}
		public IPHeader FromBytes(byte[] bytes)
		{
			return new IPHeader();
		}
	}
	//https://www.frozentux.net/ipsysctl-tutorial/chunkyhtml/icmpheader.html
	public class ICMPHeader
	{
		public enum ICMPType : byte
		{
			EchoReply = 0,

			DestinationUnreachable = 3,
			SourceQuench = 4,
			RedirectMessage = 5,
			EchoRequest = 8,
			RouterAdvertisement = 9,
			RouterSolicitation = 10,
			TimeExceeded = 11,
			ParameterProblemBadIPHeader = 12,
			Timestamp = 13,
			TimestampReply = 14,
			InformationRequest = 15,
			InformationReply = 16,
			AddressMaskRequest = 17,
			AddressMaskReply = 18,
			Traceroute = 30,
		}
		public enum ICMPCode : byte
		{
			EchoReply = 0,
			
			/// <summary>
			/// Codes share numeric values across message types, so the same number has several
			/// names and a value's meaning depends on Type.
			/// </summary>
			DestinationNetworkUnreachable = 0,
			DestinationHostUnreachable = 1,
			DestinationProtocolUnreachable = 2,
			DestinationPortUnreachable = 3,
			FragmentationRequiredAndDFFlagSet = 4,
			SourceRouteFailed = 5,
			DestinationNetworkUnknown = 6,
			DestinationHostUnknown = 7,
			SourceHostIsolated = 8,
			NetworkAdminProhibited = 9,
			HostAdminProhibited = 10,
			NetworkUnreachableForTOS = 11,
			HostUnreachableForTOS = 12,
			CommunicationAdminProhibited = 13,
			HostPrecedenceViolation = 14,
			PrecedenceCutoffInEffect = 15,

			SourceQuench = 0,
		}
		public ICMPType Type { get; set; }
		public ICMPCode Code { get; set; }
		ushort Checksum { get; set; }
		public uint RestOfHeader { get; set; }
		public static ICMPHeader Parse(byte[] bytes, out int bytesRead)
		{
			var ih = new ICMPHeader();
			ih.Type = (ICMPType)bytes[0];
			ih.Code = (ICMPCode)bytes[1];
			ih.Checksum = BitConverter.ToUInt16(new byte[] { bytes[3], bytes[2] },0);
			// RestOfHeader is read big-endian; bytesRead is always 8, and anything after it is
			// handed on as payload.
			ih.RestOfHeader = BitConverter.ToUInt32(bytes.Skip(4).Take(4).Reverse().ToArray(), 0);

			bytesRead = 8;
			return ih;
		}
		public byte[] GetBytes()
		{
			List<byte> bytes = new List<byte>();
			bytes.Add((byte)this.Type);
			bytes.Add((byte)this.Code);
			// The checksum is left at zero here.
			bytes.AddRange(new byte[2]);
			bytes.AddRange(GetBytes(this.RestOfHeader));
			return bytes.ToArray();
		}
		byte[] GetBytes(uint value)
		{
			var bytes = BitConverter.GetBytes(value);
			if (BitConverter.IsLittleEndian)
			{
				bytes = bytes.Reverse().ToArray();
			}
			return bytes;
		}
	}
	//https://en.wikipedia.org/wiki/User_Datagram_Protocol
	public class UDPHeader
	{
		ushort checksum;
		ushort udpLength;
		public IPAddress SrcAddress { get; set; }
		public IPAddress DstAddress { get; set; }
		public ushort SourcePort { get; set; }
		public ushort DstPort { get; set; }
		private void ComputeChecksum(IEnumerable<byte> value)
		{
			List<byte> all = new List<byte>();
			all.AddRange(this.SrcAddress.GetAddressBytes());
			all.AddRange(this.DstAddress.GetAddressBytes());
			// Pseudo-header: source and destination addresses, a zero byte, protocol 17 for UDP,
			// and the UDP length.
			all.Add(0x00);
			all.Add(0x11);
			all.AddRange(this.GetBytes(this.udpLength));
			all.AddRange(value);
			// Pads to an even length so the summing loop never has a byte left over.
			if (all.Count % 2 == 1)
			{
				all.Add(0x00);
			}
			value = all;
			var IpHeader = value.ToArray();
			int nLeft = IpHeader.Length;
			int i = 0;
			uint sum = 0;

			// First, add as many 16-bit words as we can
			UInt32 word16 = 0;
			while (nLeft > 1)
			{
				// This operation is endian specific. The header fields 
				// should be converted to network byte order (big-endian)
				// before doing this.
				word16 = (uint)((IpHeader[i] << 8) + (IpHeader[i + 1]));
				sum += word16;

				if ((sum & 0xFFFF0000) > 0)
				{
					// if high order bit set, fold
					sum = sum & 0xFFFF;
					sum++;
				}
				i = i + 2;
				nLeft = nLeft - 2;
			}

			// Then, if there's a byte left over, handle that
			if (nLeft > 0)
			{
				sum = sum + (UInt32)(IpHeader[i] << 8);
				if ((sum & 0xFFFF0000) > 0)
				{
					sum = sum & 0xFFFF;
					sum++;
				}
			}

			// Then, take the ones-complement of sum
			sum = ~sum;

			sum &= 0x0000FFFF;

			// Checksum field in the UDP header is 16-bits
			this.checksum = (UInt16)sum;
		}
		/// <summary>
		/// The length and checksum are read but never verified, and any length past the first 8
		/// bytes is not checked.
		/// </summary>
		public static UDPHeader Parse(byte[] bytes, out int bytesRead)
		{
			var ih = new UDPHeader();
			ih.SourcePort = BitConverter.ToUInt16(new byte[] { bytes[1], bytes[0] }, 0);
			ih.DstPort = BitConverter.ToUInt16(new byte[] { bytes[3], bytes[2] }, 0);
			ih.udpLength = BitConverter.ToUInt16(new byte[] { bytes[5], bytes[4] }, 0);
			ih.checksum = BitConverter.ToUInt16(new byte[] { bytes[7], bytes[6] }, 0);
			bytesRead = 8;

			return ih;
		}
		public byte[] GetBytes(byte[] payload)
		{ 
			List<byte> all = new List<byte>();
			all.AddRange(GetBytes(this.SourcePort));
			all.AddRange(GetBytes(this.DstPort));
			// The length covers the 8 byte header plus the payload and has to be set before
			// ComputeChecksum, because the pseudo-header uses it.
			this.udpLength = (ushort)(payload.Length + 8);
			all.AddRange(GetBytes(this.udpLength));
			int check_sum_start = all.Count;
			all.AddRange(new byte[2]);
			all.AddRange(payload);
			ComputeChecksum(all);
			var checksum_bytes = GetBytes(this.checksum);
			for(int i=0;i< 2;i++)
			{
				all[check_sum_start+i] = checksum_bytes[i];
			}

			return all.ToArray();
		}
		private byte[] GetBytes(ushort value)
		{
			var bytes = BitConverter.GetBytes(value);
			if (BitConverter.IsLittleEndian)
			{
				bytes = bytes.Reverse().ToArray();
			}
			return bytes;
		}
	}
}
