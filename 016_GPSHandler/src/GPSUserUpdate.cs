namespace GPSHandler
{
	/// <summary>
	/// Invoked when GPS users array has been updated.
	/// </summary>
	/// <param name="type">The type of update</param>
	/// <param name="user">The list of changed users.</param>
	public delegate void GPSUserUpdate(UpdateType type, GPSUser[] user);
}
