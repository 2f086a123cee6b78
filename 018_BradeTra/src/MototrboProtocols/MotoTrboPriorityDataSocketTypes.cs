/*
 * Callbacks for priority-socket data and ICMP receipts, plus type-of-service byte values.
 */
using System.Net;


namespace MototrboProtocols
{
	public delegate void OnPrioritySocketReceiveDataDel(MotoTrboPriorityDataSocket asyncSocket, byte[] data, IPEndPoint remoteEndPoint, IPAddress interfaceIP);
		
	public delegate void ICMPHeaderReceivedHandler(MotoTrboPriorityDataSocket asyncSocket, ICMPHeader header, byte[] icmpPayload, IPEndPoint removeEndpoint);

	public enum TypeOfService : byte
	{
		NormalData = 0,
		/// <summary>
		/// Same value as NormalData; the 130 below equals UnbufferedData 128 plus ImmediateData 2.
		/// </summary>
		HighSpeedData = NormalData,
		PriorityData = 1,
		ImmediateData = 2,
		UnbufferedData = 128,
		UnbufferedImmediateData = 130,
	}
}
