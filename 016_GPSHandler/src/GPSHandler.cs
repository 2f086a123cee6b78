/*
 * Declares the contract for a GPS map control: events it raises, the per-user location update
 * call, the managers and settings it exposes, and placemarker add, remove and query operations. It
 * also defines the delegate signatures for route, history and position changes, a three-way update
 * kind, and small interfaces for reverse geocoding, point filtering, route resolution, geofence
 * hit tests and wrapping history events. Only signatures are declared here, so the behaviour and
 * the order of calls rest with the implementing classes.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;


using TurboVUi;

using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.Projections;
using GMap.NET.WindowsForms.ToolTips;
using GMap.NET.MapProviders;
using SelvoRix;


namespace GPSHandler
{
	//////////////////////////////////////////////////////////////////////////////////////////
	// Interfaces
	//////////////////////////////////////////////////////////////////////////////////////////

	public interface IGPSControl : IDisposable
	{
		event ConditionMet OnGeofenceConditionMet;
		event ConditionFinished OnGeofenceConditionFinished;
		/// <summary>
		/// These events pass a PlacemarkerFence, while AddPlacemarker and RemovePlacemarker take a
		/// PlacemarkerData.
		/// </summary>
		event Action<PlacemarkerFence> OnPlacemarkerAdded;
		event Action<PlacemarkerFence> OnPlacemarkerRemoved;
		event GPSUserUpdate OnGPSUserAddDelete;
        event HistoryEventUpdate OnHistoryEventUpdate;

        event RouteUpdate OnRouteUpdate;
        event RouteCallback OnAnyRouteUpdate;
		event GPSFrequencyStatusChanged OnGPSFrequencyStatusChanged;

		/// <summary>
		/// Coordinates and speed arrive as float here, but IGPSPointFilter works in double, so
		/// values are widened before filtering.
		/// </summary>
		void UpdateUserLocation(TurboVUi.User user, DateTime dt, float lat, float lng, float speed, bool isInfoCurrent);

		RouteRequestManager RouteRequestManager { get; }
		GeoFenceConditionManager GeoFenceConditionManager { get; }

		IEnumerable<GPSUser> GPSUsers { get; }

		GPSUser GetGPSUserFor(TurboVUi.User user);

		IReverseGeocoder Geocoder { get; }

		SubscriberGPSStatusManager SubscriberGPSStatusManager { get; }
		/// <summary>
		/// Which users the maps show, shared with the console's subscriber list.
		/// </summary>
		SubscriberGPSVisibilityManager SubscriberGPSVisibilityManager { get; }
		double MinutesToTrackRoutes { get; }
		SelvoRix.IDistanceConvert DistanceConversion { get; }

		IGPSPointFilter GPSPointFilter { get; }

		SelvoRix.MapType[] MapTypes { get; }
		SelvoRix.MapType SelectedMapType { get; }

		bool DisplaySelectedUser { get; }
		bool DisplayAvailableUsers { get; }
		bool DisplayUnavailableUsers { get; }
		bool ShowEvents { get; }
		bool ShowRoutes { get; }

		void AddPlacemarker(SelvoRix.PlacemarkerData placemarker);
		void RemovePlacemarker(SelvoRix.PlacemarkerData placemarker);
		List<PlacemarkerFence> GetPlacemarkers();
		List<SelvoRix.GeoFenceData> GetGeoFenceData();
		List<SelvoRix.ImageOverlayData> GetImageOverlayData();
		List<SelvoRix.GPSViewPreset> GetGPSViewPresets();

		GMap.NET.AccessMode AccessMode { get; }

		void ClearUsers();
	}

	/// <summary>
	/// Both the old and the new point are passed, so handlers can work out the movement without
	/// keeping their own copy.
	/// </summary>
	public delegate void PositionChanged(PointLatLng oldPos, PointLatLng newPos);

	public delegate void MajorRoutePointAdded(RoutePath history, GPSRoute route, TimestampGPSPoint point);
	public delegate void MajorRoutePointRemoved(RoutePath history, GPSRoute route, TimestampGPSPoint point);
	public delegate void RouteUpdatesComplete(RoutePath path);
	public delegate void RouteCallback(MapRoute route, RouteRequest request);
	/// <summary>
	/// One handler covers all three UpdateType cases by taking both the old and the new route,
	/// unlike the separate added, modified and removed delegates below.
	/// </summary>
	public delegate void RouteUpdate(UpdateType type, GPSUser user, GPSRoute oldRoute, GPSRoute newRoute);

	public delegate void UserGPSRouteAdded(GPSUser user, GPSRoute route);
	public delegate void UserGPSRouteModified(GPSUser user, GPSRoute oldRoute, GPSRoute newRoute);
	public delegate void UserGPSRouteRemoved(GPSUser user, GPSRoute route);
	public delegate void UserHistoryEventAdded(GPSUser user, GPSPositionedHistoryEvent state);
	public delegate void UserHistoryEventRemoved(GPSUser user, GPSPositionedHistoryEvent state);
	public delegate void UserHistoryPointAdded(GPSUser user, TimestampGPSPoint point);
	public delegate void UserHistoryPointRemoved(GPSUser user, TimestampGPSPoint point);

	public enum PayloadFormat
	{
		XML,
		JSON,
		SDF,
		HTML
	}

	public enum UpdateType 
	{
		ADD,
		REMOVE,
		CHANGE
	}

	public interface IReverseGeocoder
	{
		Address LocationToAddress(GeocodeAccuracyHint accuracyHint, Location loc);
		Location AddressToLocation(Address address);
	}

	public interface IGPSPointFilter
	{
		/// <summary>
		/// Takes the last accepted coordinates, the new coordinates and the reported speed, and
		/// returns a single yes or no answer for the new point.
		/// </summary>
		bool DiscardPoint(double lastLat, double lastLng, double lat, double lng, double reportedMPH);
	}

	public interface IGPSRouteResolver
	{
		/// <summary>
		/// Maps a start and an end point to one MapRoute.
		/// </summary>
		MapRoute ResolveRoute(PointLatLng start, PointLatLng end);
	}

	public interface IGeoFence
	{
		string Name { get; }
		/// <summary>
		/// Takes two plain doubles rather than a PointLatLng, so callers choose which coordinate
		/// goes in x and which in y.
		/// </summary>
		bool HitTest(double x, double y);
	}

	public interface IHistoryEventWrapper
	{
		TurboVUi.HistoryEventV2 HistoryEvent { get; }
	}
}
