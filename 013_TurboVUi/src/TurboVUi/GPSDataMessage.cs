/*
 * Location report message plus enumerations naming its source device and whether it was received
 * or sent; coordinates are floats and gateway strings default to empty.
 */
using System;
using CustomSerializer;
using MototrboProtocols;

namespace TurboVUi
{
	public enum GPSDataDevice
	{
		Radio,
		Tallysman
	}

	public enum GPSDataDirection
	{
		Rx,
		Tx
	}

	public class GPSDataMsg
	{
		public DateTime DateTime;
		public User User;

		public GPSDataDevice Device;
		public LRRPDocumentMsg DocMsg;
		public LRRPDocumentType DocType;
		public string GatewayIPAddress = "";
		public string GatewayName = "";
		public float Lat;
		public float Lon;
		public float SpeedMph;
		public LRRPReportResultCode ReportResult;
    }
}
