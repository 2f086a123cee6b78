/*
 * Lists the kinds of system warning, from licensing and database checks to clock and gateway
 * checks.
 */
namespace SelvoRix
{
    public enum SystemWarningType
    {
        NoSubscribersLicensedForGPS,
        DBLocationNotAccessible,
        DBFullWithin30Days,
        PCTimeNotInSync,
        GatewayTimesNotInSync,
        TooManyGatewaysConfigured
    }
}
