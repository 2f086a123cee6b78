/*
 * Telemetry message pairing a timestamp and user with a telemetry packet, which stays null when
 * the parameterless constructor is used.
 */
using System;
using MototrboProtocols;

namespace TurboVUi
{
    public class TelemetryMsg 
    {
        public DateTime DateTime;

        public User User;

        public TelemetryPacket TelemetryPack = null;

        public TelemetryMsg(DateTime datetime, User user, TelemetryPacket TelemetryPack)
        {
            DateTime = datetime;
            User = user;
            this.TelemetryPack = TelemetryPack;
        }

        public TelemetryMsg()
        {
        }
    } // class TelemetryMsg
} // namespace
