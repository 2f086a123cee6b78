/*
 * Result codes for a gateway settings reply, with FAILURE as zero.
 */
using CustomSerializer;

namespace TurboVUi
{
    public enum GatewaySettingsReplyEnum
    {
        FAILURE,
        SUCCESS,
        INVALID_NETWORK,
        NOT_ADMIN
    };
}
