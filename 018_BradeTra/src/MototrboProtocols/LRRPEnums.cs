/*
 * Numeric codes for LRRP result values, attribute and element tokens, value prefixes and document
 * kinds; LRRPDocumentBody switches on several of these to choose decoders and token tables.
 */
namespace MototrboProtocols
{
	/// <summary>
	/// Every code defined here has the same numeric value in LRRPReportResultCode, which also
	/// defines more codes.
	/// </summary>
	public enum LOCATION_RESULT_CODE
	{
		SUCCESS = 0,
		UNSUPPORTED_VERS = 8,
		SYNTAX_ERROR = 10,
		PROTOCOL_ELEMENT_NOT_SUPPORTED = 11,
		PROTOCOL_ELEMENT_VALUE_OUT_OF_RANGE = 13,
		QUERY_INFO_NOT_ATTAINABLE = 15,
		NO_SUCH_REQUEST = 21,
		DUPLICATE_REQUEST_ID = 22,
		BAD_GPS_GEOMETERY = 513,
		IRRS_RES_INSUFF_DATA = 4101,
		IRRS_RES_NO_PROVIDERS = 4102,
	}

	public enum LRRPAttributeName
	{
		ResultCode = 0,
		RetInfoAccuracy = 1,
		RetInfoNoReqId = 2,
		RetInfoTime = 3,
	}

	/// <summary>
	/// Sets how many bytes ProcessAttribute reads: only UINTVAR reads a variable-length value.
	/// </summary>
	public enum LRRPAttributeValuePrefix
	{
		UINTVAR = 0,
		UINTVAR_0 = 1,
		STR8_ST_49 = 2,
	}

	public enum LRRPDocumentMsg
	{
		ImmediateLocation = 0,
		TriggeredLocation = 1,
		TriggeredLocationStop = 2,
		LocationProtocol = 3,
	}

	public enum LRRPDocumentType
	{
		Request = 0,
		Report = 1,
		Answer = 2,
	}

	/// <summary>
	/// Filled from the ResultCode attribute; a value the enum does not name still casts without
	/// error.
	/// </summary>
	public enum LRRPReportResultCode
	{
		Success = 0,
		UnsupportedVersion = 8,
		SyntaxError = 10,
		ProtocolElementNotSupported = 11,
		ProtocolElementValueOutOfRange = 13,
		QueryInfoNotAttainable = 15,
		QueryInfoNotCurrentlyAvailable = 16,
		ReportingWillStop = 17,
		NoSuchRequest = 21,
		DuplicateRequestId = 22,
		InsufficientGpsSatellites = 512,
		BadGpsGeometery = 513,
		IrrsResInsufData = 4101,
		IrrsResNoProviders = 4102,
		None = 65535,
	}

	/// <summary>
	/// LRRPDocumentBody only asks for the QueryRequest or AnswerAndReport table.
	/// </summary>
	public enum LRRPTokenType
	{
		Global = 0,
		Common = 1,
		QueryRequest = 2,
		AnswerAndReport = 3,
	}

	/// <summary>
	/// Of these names, the report body acts on requestId, infoTime and speedHor, and the request
	/// body only on requestId.
	/// </summary>
	public enum TokenElementName
	{
		end = 0,
		uintvar = 1,
		sintvar = 2,
		ufloatvar = 3,
		sfloatvar = 4,
		entity = 5,
		opaque_i = 6,
		opaque_t = 7,
		uint8 = 8,
		str8_i = 9,
		str7_i = 10,
		str8_st = 11,
		concat = 12,
		requestId = 13,
		SU_IPv4 = 14,
		interval = 15,
		oneshotTrigger = 16,
		periodicTrigger = 17,
		queryInfo = 18,
		requestAltitude = 19,
		requestAltitudeAcc = 20,
		requestDirectionHor = 21,
		requestHorAcc = 22,
		requestLevConf = 23,
		requestProtocolVers = 24,
		requestSpeedHor = 25,
		requestSpeedVrt = 26,
		requireMaxInfoAge = 27,
		requireAltitude = 28,
		requireAltitudeAcc = 29,
		requireDirectionHor = 30,
		requireHorAcc = 31,
		requireLevConf = 32,
		requireSpeedHor = 33,
		requireSpeedVrt = 34,
		retInfo = 35,
		trgCondition = 36,
		altitude = 37,
		altitudeAcc = 38,
		circle2d = 39,
		circle3d = 40,
		directionHor = 41,
		infoData = 42,
		infoTime = 43,
		lat = 44,
		levConf = 45,
		operationError = 46,
		point2d = 47,
		point3d = 48,
		protocolVersion = 49,
		radius = 50,
		result = 51,
		shape = 52,
		speedHor = 53,
		speedVrt = 54,
	}

	/// <summary>
	/// ProccessElement groups these into six opaque forms, two float forms, two integer forms and
	/// Special, each with its own decoder class.
	/// </summary>
	public enum TokenElementValuePrefix
	{
		OPAQUE_I = 0,
		OPAQUE_I0 = 1,
		OPAQUE_I1 = 2,
		OPAQUE_I4 = 3,
		OPAQUE_I5 = 4,
		OPAQUE_T = 5,
		UINTVAR = 6,
		UINT8 = 7,
		UFLOATVAR = 8,
		SFLOATVAR = 9,
		Special = 10,
	}

	public enum TokenEncRule
	{
		LeafNoEnd = 0,
		NoEnd = 1,
		NoStartNoEnd = 2,
	}

	public enum ImmediateLocationRadioState
	{
		None = 0,
		Searching = 1,
		Found = 2,
		Fail = 3,
	}
}
