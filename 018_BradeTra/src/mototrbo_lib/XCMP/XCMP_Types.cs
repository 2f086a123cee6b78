/*
 * Names the byte and word values written into and read from XCMP message bodies. Where a field is
 * one byte the enum's underlying type is byte; where the body carries a big-endian 16-bit value
 * (item ids, button ids, power levels, tones) it is ushort, so a cast to Int16 or UInt16 keeps all
 * 16 bits. The structs hold entries read from broadcasts and display text.
 */
using System;
using System.Collections.Generic;

namespace mototrbo_lib.XCMP
{
    /// <summary>
    /// The result byte at offset 14 of a reply; 0 is success.
    /// </summary>
    public enum XCMP_RESULT : byte
    {
        SUCCESS = 0,
        FAILURE = 1,
    }

    public enum KEY_FUNCTION : byte
    {
        KEY_UP = 1,
        DEKEY = 2,
    }

    public enum KEY_MODE_OF_OPERATION : byte
    {
        MODE_VOICE = 0,
    }

    public enum KEY_STATE : byte
    {
    }

    public enum XCMP_MICCTRL_FUNCTION : byte
    {
        MIC_SELECT = 1,
    }

    public enum XCMP_MICCTRL_MIC_TYPE : byte
    {
        MIC_INTERNAL = 0,
        MIC_EXTERNAL = 1,
    }

    public enum XCMP_MICCTRL_SIG_TYPE : byte
    {
        SIG_TYPE_ANALOG = 0,
        SIG_TYPE_DIGITAL = 1,
    }

    public enum XCMP_MICCTRL_MIC_STATE : byte
    {
        MIC_DISABLED = 0,
    }

    public enum NAV_FUNCTION : byte
    {
        ENTER_MENULIST = 1,
        QUERY_NUM_ITEMS = 2,
        QUERY_LIST_ITEMS = 3,
    }

    public enum NAV_DISPLAY_MODE : byte
    {
        MENU = 0,
        LIST = 1,
    }

    /// <summary>
    /// Written as a big-endian 16-bit item id at offset 16 of a navigation request, hence ushort.
    /// </summary>
    public enum NAV_MENU_LIST_OPTIONS : ushort
    {
        MAIN_MENU = 0,
    }

    public enum DISPLAY_FUNCTION : byte
    {
        DISPLAY_FUNC_UPDATE = 0,
        DISPLAY_FUNC_CLOSE = 1,
    }

    public enum DISPLAY_REGION : byte
    {
        PRIMARY = 0,
    }

    /// <summary>
    /// Says how the bytes of display text are to be read.
    /// </summary>
    public enum CHAR_ENCODING : byte
    {
        ISO_LATIN = 0,
        SCS2 = 1,
    }

    public enum XCMP_EMERGENCY_FUNC : byte
    {
    }

    public enum XCMP_EMERGENCY_RESULT : byte
    {
        SUCCESS = 0,
        FAILURE = 1,
    }

    public enum XCMP_EMERGENCY_STATUS : byte
    {
    }

    public enum XCMP_PWR_OPERATION : byte
    {
    }

    public enum XCMP_PWR_LEVEL : ushort
    {
    }

    public enum XCMP_SHUTDOWN_OPERATION : byte
    {
        RESET = 1,
    }

    /// <summary>
    /// A radio ID and an MDC ID each go by several names among the callers; the names of one kind
    /// share one value.
    /// </summary>
    public enum XCMP_CALLCTRL_REMOTE_ADDR_TYPE : byte
    {
        /// <summary>
        /// With several names on one value, Enum.ToString may give any of them, so logs and
        /// comparisons of names cannot count on a particular one.
        /// </summary>
        MOTOTRBO_ID = 1,
        MOTOROLA = MOTOTRBO_ID,
        XCMP_CALLCTRL_ADDR_TYPE_KNOWN_USER = MOTOTRBO_ID,
        XCMP_CALLCTRL_REMOTE_ADDR_TYPE_RIDA = MOTOTRBO_ID,
        MDC_ID = 2,
        MDC = MDC_ID,
        XCMP_CALLCTRL_ADDR_TYPE_ANALOG = MDC_ID,
    }

    public enum XCMP_CALLCTRL_FUNC : byte
    {
    }

    public enum XCMP_CALLCTRL_CALLTYPE : byte
    {
        GROUP_CALL = 6,
        GROUP_PHONE_CALL = 7,
    }

    public enum XCMP_CALLCTRL_CALLSTATE : byte
    {
        CALL_IN_PROGRESS = 1,
        CALL_ENDED = 2,
    }

    public enum XCMP_RRCTRL_FEATURE : byte
    {
    }

    public enum XCMP_RRCTRL_OPERTATION : byte
    {
    }

    public enum XCMP_RRCTRL_STATUS : byte
    {
    }

    public enum XCMP_MONITOR_FUNC : byte
    {
    }

    public enum XCMP_MONITOR_TYPE : byte
    {
    }

    public enum XCMP_MONITOR_STATE : byte
    {
    }

    public enum XCMP_BUTTONCONFIG_FUNCTION : byte
    {
    }

    public enum XCMP_BUTTONCONFIG_RESULT : byte
    {
    }

    /// <summary>
    /// Condition numbers of a radio status request; each asks the radio for one item, such as its
    /// RSSI or serial number.
    /// </summary>
    public enum RSTATUS_CONDITIION : byte
    {
        RSSI = 2,
        MODEL_NUMBER = 7,
        SERIAL_NUMBER = 8,
        MOTOTRBO_ID = 14,
        SIGNALING_MODE = 15,
    }

    public enum RSTATUS_SIGNALING_MODE : byte
    {
        ANALOG = 0,
    }

    public enum PUI_TYPE : byte
    {
    }

    /// <summary>
    /// 16-bit ids of the programmable buttons, in order 0x91 to 0x94 for buttons 1 to 4.
    /// </summary>
    public enum PUI_ID : ushort
    {
        RADIO_PROG_1 = 0x0091,
        RADIO_PROG_2 = 0x0092,
        RADIO_PROG_3 = 0x0093,
        RADIO_PROG_4 = 0x0094,
    }

    public enum PUI_STATE : byte
    {
    }

    public enum INDICATOR_ID : ushort
    {
    }

    public enum CHZNSEL_FUNCTION : byte
    {
    }

    public enum XCMP_SCAN_FUNC : byte
    {
    }

    public enum XCMP_VERINFO_TYPE : byte
    {
        VERINFO_HOST_SOFTWARE = 0,
    }

    public enum XCMP_VERINFO_RESULT : byte
    {
        VERINFO_SUCCESS = 0,
    }

    public enum XCMP_TONECTRL_TONE_CONTROL : byte
    {
    }

    public enum XCMP_TONECTRL_TONE_ID : ushort
    {
    }

    public enum XCMP_TONECTRL_TONE_VOLUME : byte
    {
    }

    public enum XCMP_SPKRCTRL_FUNCTION : ushort
    {
    }

    public enum XCMP_DEVICE_INIT_TYPE : byte
    {
        XCMP_INIT_STATUS = 0,
        XCMP_INIT_COMPLETE = 1,
    }

    /// <summary>
    /// One button entry of a button configuration broadcast.
    /// </summary>
    public struct ButtonInfo
    {
        /// <summary>
        /// The button's id and the functions bound to a short and a long press, as 16-bit values.
        /// </summary>
        public UInt16 ButtonIdentifier;
        public UInt16 ShortPress;
        public UInt16 LongPress;
    }

    /// <summary>
    /// One ESC[...x sequence of display text: the letter and its numeric parameters.
    /// </summary>
    public struct DisplayFormat
    {
        /// <summary>
        /// func is the letter that ends the sequence; props holds the numbers before it, in order.
        /// </summary>
        public char func;
        public List<int> props;
    }

    public struct IndDataStruct
    {
        /// <summary>
        /// An indicator's id with the state byte reported for it.
        /// </summary>
        public INDICATOR_ID IndicatorId;
        public byte IndicatorState;
    }
}
