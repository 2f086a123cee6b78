namespace BradeTra
{
	public static class SpriteConstants
	{
	    /// <summary>
	    /// Port numbers used by default for sending and receiving.
	    /// </summary>
	    public const int DEFAULT_SEND_PORT = 4069;
		public const int DEFAULT_RECEIVE_PORT = 4010;
	}

	/// <summary>
	/// Telemetry input IDs with their numeric codes.
	/// </summary>
	public enum SpriteTelemetryEnum
	{
		SpriteInput1 = 2,
		SpriteInput2 = 3,
		SpriteInput3 = 4,
		Ignition = 5,
		RadioDetect = 6,
		RadioVIO1 = 8,
		RadioVIO2 = 9,
		RadioVIO3 = 10,
		RadioVIO4 = 11,
		RadioVIO5 = 12,
	}
}
