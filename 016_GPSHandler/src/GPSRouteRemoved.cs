using System.Linq;

namespace GPSHandler
{
	/// <summary>
	/// Invoked when a GPSRoute has been removed from GPS
	/// </summary>
	/// <param name="history">The history of where the route was removed from</param>
	/// <param name="route">The route that was removed</param>
	public delegate void GPSRouteRemoved(RoutePath history, GPSRoute route);
}
