namespace BradeTra
{
	/// <summary>
	/// Three-letter codes for report fields. Their order fixes the implicit enum values, so append
	/// new entries rather than insert them.
	/// </summary>
	public enum ReportField
	{
		CNF,
		LAT,
		LON,
		HAC,
		ALT,
		VAC,
		HSP,
		VSP,
		BEA,
		FTM,
		ODU,
		OD2,
		RTM,
		ITM,
		RSS,
		
		VCU, // Voltage current ignition
		VCH, // Voltage current IO
		ETM,
		ASP,
		WAY,
		FWV, // Firmware version
		CFV, // Job MID version
		CFU // Config Update Count
	}
}
