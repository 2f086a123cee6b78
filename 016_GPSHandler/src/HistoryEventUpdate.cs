namespace GPSHandler
{
	/// <summary>
	/// Invoked when a history event has been updated.
	/// </summary>
	/// <param name="type">The type of update</param>
	/// <param name="user">The user for whom the event belongs</param>
	/// <param name="evt">The event that was updated.</param>
	public delegate void HistoryEventUpdate( UpdateType type, GPSUser user, GPSPositionedHistoryEvent evt );
}
