/*
 * Exposes a Payload.LocationReport through ILocationReport, filling each optional value only when
 * the report's matching flag is set. Fix time and position need GpsDataGood, speed needs
 * HasHorizontalSpeed, and each telemetry state needs its own flag. Anything whose flag is clear
 * stays null or default.
 */
using System.Drawing;
using System;

namespace BradeTra
{
    /// <summary>
    /// Wraps the <see cref="ILocationReport"/> for a <see cref="LocationReport"/> object.
    /// </summary>
    public class LocationReportWrapper : ILocationReport
    {
        /// <summary>
        /// 3.6 converts metres per second to kilometres per hour, so a horizontal speed of 10
        /// becomes 36.
        /// </summary>
        private const double KmPerHour_InMeterPerSecond = 3.6;

        private readonly Payload.LocationReport report;
        /// <summary>
        /// Read through to the wrapped report on every access rather than copied in the
        /// constructor.
        /// </summary>
        public uint LogSequenceID
        {
            get { return report.LogSeqId; }
        }

        public uint RadioID { get; private set; }
        public DateTime? EventTime { get; private set; }
        public PointF? LatLng { get; private set; }
        public double? SpeedKPH { get; private set; }
        public TelemetryState CurrentTelemetryState { get; private set; }
        public TelemetryState ChangedTelemetryStates { get; private set; }

        public LocationReportWrapper( Payload.LocationReport report )
        {
            this.report = report;

            if ( report.GpsDataGood )
            {
                this.EventTime = report.FixTime;
                // PointF.X carries latitude and Y carries longitude, each narrowed to float.
                this.LatLng = new PointF( ( float )report.Latitude, ( float )report.Longitude );
            }

            if ( report.HasHorizontalSpeed )
                this.SpeedKPH = report.HorizontalSpeed * KmPerHour_InMeterPerSecond;

            if (report.HasChangedTelemetry)
            {
                TelemetryState telemetryState = new TelemetryState(report.VioChanged);
                this.ChangedTelemetryStates = telemetryState;
            }

            if (report.HasCurrentTelemetry)
            {
                TelemetryState telemetryState = new TelemetryState(report.VioCurrent);
                this.CurrentTelemetryState = telemetryState;
            }
        }
    }
}
