/*
 * Shows one subscriber's latest GPS status as a five-cell table row and keeps the last status it
 * was given, so the owning table can read the user back from the row.
 */
using System;
using XPTable.Models;
using XPTable;
using XPTable.Renderers;
using GPSHandler;
using Shared;
using SelvoRix;

namespace GPSDisplay
{
    public class GPSStatusRow : Row
    {
        private Cell cellName;
        private Cell cellLastUpdated;
        private Cell cellLocation;
        private Cell cellSubscriberStatus;
        private Cell cellSpeed;

        /// <summary>
        /// Converts the kilometres-per-hour speed into the unit shown in the Speed cell.
        /// </summary>
        private IDistanceConvert speedConvert;

        /// <summary>
        /// Creates an Row who's underlying data structure is a GPSStatus
        /// </summary>
        public GPSStatusRow(IDistanceConvert speedConvert)
        {
            this.speedConvert = speedConvert;

            this.cellName = new Cell("");
            this.cellLastUpdated = new Cell("");
            this.cellLocation = new Cell("");
            this.cellSubscriberStatus = new Cell("");
            this.cellSpeed = new Cell("");

            // The cells are added in the same order as the columns the status control defines:
            // Subscriber, Updated At, Location, Status, Speed.
            this.Cells.Add(this.cellName);
            this.Cells.Add(this.cellLastUpdated);
            this.Cells.Add(this.cellLocation);
            this.Cells.Add(this.cellSubscriberStatus);
            this.Cells.Add(this.cellSpeed);
        }

        /// <summary>
        /// Null until the first UpdateStatus call.
        /// </summary>
        public SubscriberGPSStatusEventArgs LastStatus { get; private set; }                        

        public void UpdateStatus(SubscriberGPSStatusEventArgs status)
        {
            LastStatus = status;
            // Falls back to the user's id string when the name is null or empty.
            this.cellName.Text = String.IsNullOrEmpty(status.User.name) ? status.User.GetIdString() : status.User.name;
            // This is the local time the update was applied, not a time carried in the status,
            // written in the current culture's long time pattern.
            this.cellLastUpdated.Text = DateTime.Now.ToString("T");
            this.cellLocation.Text = GPSFormatter.FormatGPSCoords(status.Lat, status.Lon);
            this.cellSubscriberStatus.Text = status.IsStopped ? "Stopped " + TimeSpanFormat.ToShortString(status.StoppedFor) : "Moving";
            // The int cast truncates, so a converted speed of 12.9 shows as "12" followed by the
            // per-hour abbreviation.
            this.cellSpeed.Text = (int)speedConvert.Convert(status.SpeedKph, DistanceUnit.Kilometer) + " " + speedConvert.PerHourAbbreviation;
        }
    }
}
