namespace GPSHandler
{
	/// <summary>
	/// Invoked when the frequency for the server has changed.
	/// </summary>
	/// <param name="user">The user whose frequency has changed.</param>
	public delegate void GPSFrequencyChanged( GPSUser user);
}
