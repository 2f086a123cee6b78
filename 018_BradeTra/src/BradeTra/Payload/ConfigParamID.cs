/*
 * Builds ParamID keys for configuration parameters. Two fixed keys use secondary ID 0. The factory
 * methods pair a fixed primary number with the event or waypoint ID passed in, which becomes the
 * secondary ID unchanged. The primary numbers match the constants declared on ParamID, and each
 * factory call returns a new instance.
 */
using mototrbo_lib;

namespace BradeTra.Payload
{
    public static class ConfigParamID
    {
        public static readonly ParamID ConfigurationVersion = new ParamID(2, 0);
        public static readonly ParamID ConfigurationUpdateCount = new ParamID(3, 0);


        public static ParamID GetEnableEventParam(uint eventID)
        {
            return new ParamID(11, eventID);
        }

        public static ParamID GetPeriodicTimeInterval(uint periodicEventID)
        {
            return new ParamID(31, periodicEventID);
        }

        public static ParamID GetTrackingTimeInterval(uint trackingeventID)
        {
            return new ParamID(40, trackingeventID);
        }

        public static ParamID GetTrackingLengthSeconds(uint trackingEventID)
        {
            return new ParamID(41, trackingEventID);
        }

        public static ParamID GetWayPointCircle(uint waypointID)
        {
            return new ParamID(33, waypointID);
        } 

        public static ParamID GetWaypointHysteresis(uint waypointID)
        {
            return new ParamID(34, waypointID);
        }

        public static ParamID GetWaypointFlags(uint waypointID)
        {
            return new ParamID(35, waypointID);
        }
    }
}
