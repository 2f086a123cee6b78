using System;

namespace TurboVUi
{
    // Enums carried in the gateway messages. The serializer writes their numeric values, so the
    // members keep their order and values.

    public enum SERVER_REPLY
    {
    }

    public enum USER_AVAILABILITY_STATUS
    {
        UNAVAILABLE,
        AVAILABLE
    }

    public enum LICENSE_TYPE
    {
        LICENSE_TYPE_DISPATCHER
    }

    /// <summary>
    /// LOGIN_REPLY_OK and LOGIN_REPLY_VIEW_ONLY are the two successful logins.
    /// </summary>
    public enum LOGIN_REPLY
    {
        LOGIN_REPLY_OK,
        LOGIN_REPLY_VIEW_ONLY,
        LOGIN_REPLY_INCORRECT_PASSWORD,
        LOGIN_REPLY_BAD_VERSION,
        LOGIN_REPLY_TRIAL_EXPIRED,
        LOGIN_REPLY_BAD_REQUEST,
        LOGIN_REPLY_NO_RESPONSE,
        LOGIN_REPLY_NOT_CONNECTED
    }

    public enum RadioConnectionType
    {
        None
    }

    public enum IOActiveState
    {
        Low
    }

    public enum ICU_ERROR
    {
    }

    public enum Status_ChannelType
    {
    }

    public enum Status_SystemMode
    {
    }

    public enum TxAniType
    {
    }

    public enum TxCallAlertStatusEnum
    {
    }

    public enum IndicatorIdType
    {
    }

    public enum TextAlign
    {
        Left
    }

    public enum TextSize
    {
        Medium
    }

    [Flags]
    public enum RadioDisplayStyleFlagsMsgEnum
    {
    }
}
