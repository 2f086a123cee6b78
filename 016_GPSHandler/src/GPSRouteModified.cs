namespace GPSHandler
{
	/// <summary>
	/// Invoked when a specific GPSRoute was modified
	/// </summary>
	/// <param name="history">The history the route belongs to</param>
	/// <param name="oldRoute">The old route</param>
	/// <param name="newRoute">The new route that was modified</param>
	public delegate void GPSRouteModified(RoutePath history, GPSRoute oldRoute, GPSRoute newRoute);
}
