/*
 * Shared protocol vocabulary: result codes, packet IDs, field and search selectors, and the parser
 * and serializer contracts that PacketIOMap returns.
 */
using System;

namespace BradeTra.Payload
{
	/// <summary>
	/// Byte-sized to match the single result-code byte that ConfigurationGetResponse reads.
	/// </summary>
	public enum ConfigGetResultCode : byte
	{
		SUCCESS = 0,
		UNKNOWN_ERROR = 1,
		PARAM_ID_INVALID = 2,
		PARAM_VALUE_INVALID = 3,
		PARAM_VALUE_OUT_OF_RANGE = 4,
		PARAM_VALUE_READONLY = 5,
	}

	public interface IParser
	{
		/// <summary>
		/// Reads one payload from the slice that starts at offset with length bytes remaining, and
		/// returns the parsed object.
		/// </summary>
		object unserialize(byte[] bytes, uint offset, uint length);
	}

	public interface ISerializer
	{
		/// <summary>
		/// Produces only the payload bytes; BradeTraPacketIO adds the header around them.
		/// </summary>
		byte[] serialize(object obj);
	}

	[Flags]
	public enum LogStatusMask
	{
		LOGGED_AND_NOT_TRANSMITTED = 0,
		TRANSMITTED = 1,
		ACKED = 2,
		EMERGENCY = 3,
		REQUIRES_ACK = 5,
	}

	/// <summary>
	/// Message-type byte values; ConfigurationGetResponse is tagged with CONFIG_GET_RESPONSE_ID.
	/// </summary>
	public static class PacketID
	{
		public const byte IMMEDIATE_REQUEST_ID = 1;
		public const byte AUTONOMOUS_REPORT_ID = 3;
		public const byte LOG_RETRIEVAL_REQUEST_ID = 4;
		public const byte LOG_RETRIEVAL_REPORT_ID = 5;
		public const byte REPORT_ACK_ID = 6;
		public const byte CONFIG_SET_ID = 8;
		public const byte CONFIG_GET_ID = 10;
		public const byte CONFIG_GET_RESPONSE_ID = 11;
	}

	[Flags]
	public enum ReportFields
	{
		LatLon = 0,
		GPSFixTime = 1,
		HorizontalSpeed = 2,
		Bearing = 3,
		Altitude = 4,
		ConfidenceLevel = 5,
		HorizontalAccuracy = 6,
		VerticalAccuracy = 7,
		VerticalSpeed = 8,
		Odometer_UInt = 9,
		Odometer_2Bytes = 10,
		RunTime = 11,
		VIOCurrent_Changed = 12,
		RSSI = 17,
		EventTime = 13,
		AverageSpeed = 14,
		WaypointID = 15,
		Firmware_Config_ConfigUpdate_Version = 16,
	}

	public enum SearchFields
	{
		StartTime = 0,
		EndTime = 1,
		ReverseOrder = 2,
		LogStatus = 3,
		LogID = 4,
		MaxResult = 5,
		RequestUnreturnedCount = 6,
		SparseReports = 7,
		EventID = 8,
		GPSPosition = 9,
	}

	public enum SpriteValueType
	{
		NONE = 0,
		BOOL = 1,
		UINTVAR = 2,
		LAT_LNG_UINTVAR = 3,
		BITMASK = 4,
	}
}
