/*
 * Decides per user whether they have stopped by keeping an anchor position in positionHash and
 * testing each new fix against it. A fix within GPS_ERROR_THRESHOLD_KM (10 m) of the anchor counts
 * as stopped, and the anchor's timestamp is returned as the time the stop began; a fix further
 * away moves the anchor there. The first fix for a user only sets the anchor and reports false.
 * Example: anchor at 10:00 and fixes within 8 m until 10:05 report true with 10:00; a 15 m jump
 * then reports false and restarts the anchor.
 */
using TurboVUi;
using GMap;
using SelvoRix;
using GMap.NET;

namespace GPSHandler
{
    public class FenceStopCheck : AbstractFenceConditionLogic
    {    
        const double MetersInKM = 1000;
        const double MaxGPSErrorMeters = 10;

        //# km for a GPS error threshold
        public const double GPS_ERROR_THRESHOLD_KM = 0.01;

        UserHash<TimestampGPSPoint> positionHash;
        
        public FenceStopCheck(IGeoFence fence, FenceConditionFileSettings condition)
            : base(fence, condition)
        {
            positionHash = new UserHash<TimestampGPSPoint>();
        }
        

        public override BoolWrapper IsUserMeetingCondition(GPSHistoryEventV2 status)
        {
            //For now just compare the old and the new timestamp 
            //positions to determine if the user has stopped
            bool returnVal = true;
            User userKey = status.user;
            if (!positionHash.ContainsKey(userKey))
            {
                positionHash[userKey] = new TimestampGPSPoint(status.lat, status.lon, status.timestamp, null);
                returnVal = false;
                return new BoolWrapper(false, null);
            }
            
            TimestampGPSPoint lastStatus = positionHash[userKey];
            double distanceToCompare = GMapsDistanceMeasurer.Instance.DistanceInKm(
                lastStatus.Point.Lat, lastStatus.Point.Lng,
                status.lat, status.lon);

            if (distanceToCompare > GPS_ERROR_THRESHOLD_KM)
            {
                returnVal = false;
                positionHash[userKey] = 
                    new TimestampGPSPoint(status.lat, status.lon, status.timestamp, null);
            }
            // The anchor's time is returned even on a false result, and in that case it is the
            // time of the fix that just moved the anchor.
            TimestampGPSPoint ts = positionHash[userKey];
            return new BoolWrapper(returnVal, ts.TimeStamp);
        }
    }
}
