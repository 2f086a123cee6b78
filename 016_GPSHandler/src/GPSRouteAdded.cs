namespace GPSHandler
{
	/// <summary>
	/// Invoked when a new GPSRoute was added
	/// </summary>
	/// <param name="history">The history the route was added to</param>
	/// <param name="route">The new route that was just added</param>
	public delegate void GPSRouteAdded(RoutePath history, GPSRoute route);
}
