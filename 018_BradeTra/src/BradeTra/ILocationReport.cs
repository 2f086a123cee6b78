/*
 * Read-only view of one radio's position report, with optional time, position and speed, plus
 * telemetry states.
 */
using System;
using System.Drawing;

namespace BradeTra
{
	public interface ILocationReport
	{
		uint RadioID { get; }

		DateTime? EventTime { get; }

		PointF? LatLng { get; }

		double? SpeedKPH { get; }

		TelemetryState CurrentTelemetryState { get; }

		TelemetryState ChangedTelemetryStates { get; }

		uint LogSequenceID { get; }
	}
}
