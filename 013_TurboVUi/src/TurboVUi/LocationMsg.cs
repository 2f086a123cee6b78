/*
 * Location result for a user: request id, info time, result code, and latitude, longitude and
 * radius, all defaulting to zero or SUCCESS.
 */
using System;
using MototrboProtocols;

namespace TurboVUi
{
    public class LocationMsg
    {
        public DateTime DateTime;
        public User User;

        public uint RequestId = 0;
        public ulong InfoTime = 0;
        public LOCATION_RESULT_CODE ResultCode = LOCATION_RESULT_CODE.SUCCESS;
        public float Lat = 0, Lon = 0, Rad = 0;

        public LocationMsg()
        {
        }

        public LocationMsg(DateTime datetime, User user)
        {
            DateTime = datetime;
            User = user;
        }
    }
}
