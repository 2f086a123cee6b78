/*
 * Codes for registration status and for telemetry edges, message types and opcodes; the telemetry
 * enums are byte-sized.
 */
namespace MototrboProtocols
{
	public enum REGISTRATION_STATUS
	{
		AVAILABLE = 0,
		UNAVAILABLE = 1,
	}

	public enum TelemetryEdgeState : byte
	{
		HighToLow = 0,
		LowToHi = 1,
	}

	public enum TelemetryMessageType : byte
	{
		Individual = 0,
		Broadcast = 1,
		Reserved1 = 2,
		Reserved2 = 3,
	}

	public enum TelemetryOpcode : byte
	{
		Set = 0,
		Clear = 1,
		Toggle = 2,
		Pulse = 3,
		QueryStatus = 8,
		QueryStatusResponse = 12,
		AnnounceStatus = 16,
		AnnonceStatusWithText = 17,
		Ack = 62,
		Nack = 63,
	}
}
