using System;
using System.Linq;
using System.Text;
using mototrbo_lib.XCMP;

namespace mototrbo_lib
{
    /// <summary>
    /// This class extends the base XNL layer with higher level "commands".
    /// </summary>
    public class Mototrbo_Radio : XNL_Layer
    {
        /// <summary>
        /// Indicates what mode the radio is in. Models that don't support both
        /// mode of operation should generally start in Normal mode.
        /// </summary>
        public RadioOperationMode RadioOperationMode = RadioOperationMode.Normal;

        /// <summary>
        /// Commands sent before RadioOperationMode is set run under the Normal default.
        /// </summary>
        public Mototrbo_Radio(string radioip) : base(radioip) { }

        /// <summary>
        /// A method to send a display request to the radio, which allows for control
        /// over text displayed on the LCD, as well as what lower priority messages may
        /// be displayed.
        /// </summary>
        /// <param name="func">Display function to perform.</param>
        /// <param name="pri">Priority class.</param>
        /// <param name="text">Text to display (if relevent).</param>
        /// <param name="timedDisplay">How long to display a message (if relevent).</param>
        /// <returns>true if the operation succeeded.</returns>
        public bool XCMP_DisplayReq(DISPLAY_FUNCTION func, byte pri, string text,
            ushort timedDisplay)
        {
            // Returns false both when the mode is not Normal and when the radio gives no reply.
            // Callers cannot tell the two apart.
            if (RadioOperationMode == RadioOperationMode.Normal)
            {
                XCMP_DisplayReq displayReq = new XCMP_DisplayReq();
                displayReq.Function = func;
                displayReq.PriorityClass = pri;
                displayReq.Text = text;
                displayReq.TimedDisplay = timedDisplay;
                XNLPacket_XCMP r = SendXCMPPacket(displayReq);
                return r != null;
            }
            return false;
        }

        /// <summary>
        /// A method to send a Channel/Zone Select Request to the radio.
        /// </summary>
        /// <param name="func">Function to perform.</param>
        /// <param name="zonestep">If ZoneUP/Down function, the number of zones to step.</param>
        /// <param name="chanstep">If ChanUp/Down function, the number of channels to step.</param>
        /// <returns>A structure populated with radio response.</returns>
        public XCMP_ChannelZoneSelRep XCMP_ChannelZoneReq(CHZNSEL_FUNCTION func,
                            ushort zonestep, ushort chanstep)
        {
            // The return value has three outcomes. It is null when the mode forbids the request,
            // an empty reply when the radio did not answer, and a parsed reply otherwise.
            if (RadioOperationMode == RadioOperationMode.Normal || RadioOperationMode ==
                RadioOperationMode.LTR)
            {
                XCMP_ChannelZoneSelReq chanZoneReq = new XCMP_ChannelZoneSelReq();
                chanZoneReq.Function = func;
                chanZoneReq.ZoneStep = zonestep;
                chanZoneReq.ChanStep = chanstep;
                XNLPacket_XCMP r = SendXCMPPacket(chanZoneReq);
                if (r != null)
                {
                    XCMP_ChannelZoneSelRep rp = new XCMP_ChannelZoneSelRep(r.bytes);
                    System.Console.WriteLine("Zone/Chan Reply = " + rp.Result +
                        "     " + rp.Zone + "/" + rp.Channel);
                    return rp;
                }
                return new XCMP_ChannelZoneSelRep();
            }
            return null;
        }

        /// <summary>
        /// Send PUI input using that functionality. Not much return is known from radio.
        /// RadioOperationMode must be Normal, or LTR for the programmable buttons, before
        /// issuing this command. Otherwise, it won't do anything.
        /// </summary>
        /// <param name="type">Type of input</param>
        /// <param name="id">Button to be changed</param>
        /// <param name="state">Button's new state.</param>
        public void XCMP_PUInput(PUI_TYPE type, PUI_ID id, PUI_STATE state)
        {
            // In LTR mode only the four programmable buttons are passed on. Every other input is
            // dropped without notice.
            if (RadioOperationMode == RadioOperationMode.Normal || ( RadioOperationMode == RadioOperationMode.LTR && (
                id == PUI_ID.RADIO_PROG_1 || id == PUI_ID.RADIO_PROG_2 ||
                id == PUI_ID.RADIO_PROG_3 || id == PUI_ID.RADIO_PROG_4)))
            {
                XCMP_PUInputBrdcst pui = new XCMP_PUInputBrdcst();
                // The source value is fixed for every input sent from this method.
                pui.PUI_Source = 3;
                pui.PUI_Type = type;
                pui.PUI_Id = id;
                pui.PUI_State = (byte)state;
                // No reply is read, so the caller gets no success or failure.
                SendXCMPPacket(pui);
            }
        }

        /// <summary>
        /// Send a SEND_KEY command over the radio.
        /// </summary>
        public XCMP_KeyRep XCMP_SendKey(KEY_FUNCTION func)
        {
            // Only Normal mode is allowed. As elsewhere, null means the mode was refused and an
            // empty reply means the radio did not answer.
            if (RadioOperationMode == RadioOperationMode.Normal)
            {
                XCMP_KeyReq keyreq = new XCMP_KeyReq();
                keyreq.KeyFunction = func;
                // Keys are always sent in voice mode. There is no parameter to select another
                // mode.
                keyreq.ModeOfOperation = KEY_MODE_OF_OPERATION.MODE_VOICE;
                XNLPacket_XCMP r = SendXCMPPacket(keyreq);
                if (r != null)
                    return new XCMP_KeyRep(r.bytes);
                return new XCMP_KeyRep();
            }
            return null;
        }

        /// <summary>
        /// Instruct the radio to select an item from a menu. Does not query the return.
        /// <remarks>For some reason, HT1250 decides to refuse to switch zones after this
        /// instruction has been sent. To fix this, issue a "Regain Focus" command after
        /// entering the menu.  Considered a bug and may be fixed in the future.</remarks>
        /// </summary>
        /// <param name="id">Menu ID to be selected</param>
        /// <returns>The response to instruction</returns>
        public XCMP_NavRep XCMP_EnterMenu(NAV_MENU_LIST_OPTIONS id)
        {
            if (RadioOperationMode == RadioOperationMode.Normal)
            {
                XCMP_NavReq navr = new XCMP_NavReq();
                navr.NavFunction = NAV_FUNCTION.ENTER_MENULIST;
                navr.NavDisplayMode = NAV_DISPLAY_MODE.MENU;
                navr.ItemId = id;
                // A count of 0 enters the menu item without asking for list items.
                navr.Count = 0;
                XNLPacket_XCMP p = SendXCMPPacket(navr);
                if (p != null)
                    return new XCMP_NavRep(p.GetBytes());
                return new XCMP_NavRep();
            }
            return null;
        }

        public XCMP_NavRep XCMP_QueryItemsInList(NAV_MENU_LIST_OPTIONS id, NAV_DISPLAY_MODE displayMode)
        {
            if (RadioOperationMode == RadioOperationMode.Normal)
            {
                // The menu is entered first, so the list query that follows runs inside it.
                XCMP_EnterMenu(id);
                XCMP_NavReq navr = new XCMP_NavReq();
                navr.NavFunction = NAV_FUNCTION.QUERY_LIST_ITEMS;
                navr.NavDisplayMode = NAV_DISPLAY_MODE.LIST;
                navr.ItemId = NAV_MENU_LIST_OPTIONS.MAIN_MENU;
                navr.Count = 3;
                XNLPacket_XCMP r = SendXCMPPacket(navr);
                XCMP_NavRep p = r != null ? new XCMP_NavRep(r.GetBytes()) : null;
            }
            return null;
        }

        public XCMP_EmergencyReply XCMP_EmergencyReq(XCMP_EMERGENCY_FUNC func, ushort options)
        {
            // Emergency requests are accepted in both Normal and LTR modes.
            if (RadioOperationMode == RadioOperationMode.Normal || RadioOperationMode == RadioOperationMode.LTR)
            {
                XCMP_EmergencyReq r = new XCMP_EmergencyReq();
                r.Func = func;
                r.Options = options;
                XNLPacket_XCMP p = SendXCMPPacket(r);
                if (p != null)
                    return new XCMP_EmergencyReply(p.GetBytes());
                return new XCMP_EmergencyReply();
            }
            return null;
        }

        public XCMP_ShutdwnRep XCMP_ShutdwnReq(XCMP_SHUTDOWN_OPERATION op)
        {
            // In LTR mode only RESET is sent. Any other shutdown operation returns null.
            if (RadioOperationMode == RadioOperationMode.Normal || (RadioOperationMode == RadioOperationMode.LTR
                && op == XCMP_SHUTDOWN_OPERATION.RESET))
            {
                XCMP_ShutdwnReq r = new XCMP_ShutdwnReq();
                r.operation = op;
                XNLPacket_XCMP p = SendXCMPPacket(r);
                if (p != null)
                    return new XCMP_ShutdwnRep(p.bytes);
                return new XCMP_ShutdwnRep();
            }
            return null;
        }

        public XCMP_ScanRep XCMP_ScanReq(XCMP_SCAN_FUNC func)
        {
            // Unlike the other commands, this method never returns null. A refused mode, a missing
            // reply and an exception all yield an empty reply.
            try
            {
                if (RadioOperationMode == RadioOperationMode.Normal)
                {
                    XCMP_ScanReq r = new XCMP_ScanReq();
                    r.func = func;
                    XNLPacket_XCMP p = SendXCMPPacket(r);
                    if (p != null)
                    {
                        return new XCMP_ScanRep(p.bytes);
                    }
                }
            }
            catch (Exception)
            {
                // Only the method name is logged. Exception details are discarded.
                FileLogLib.FileLog.Error("XCMP_ScanReq");
            }
            return new XCMP_ScanRep();
        }

        public XCMP_MonitorRep XCMP_MonitorReq(XCMP_MONITOR_FUNC func, XCMP_MONITOR_TYPE type)
        {
            // This follows the same pattern as XCMP_ScanReq. It never returns null, and failures
            // come back as an empty reply.
            try
            {
                if (RadioOperationMode == RadioOperationMode.Normal)
                {
                    XCMP_MonitorReq r = new XCMP_MonitorReq();
                    r.func = func;
                    r.type = type;
                    XNLPacket_XCMP p = SendXCMPPacket(r);
                    if (p != null)
                    {
                        return new XCMP_MonitorRep(p.bytes);
                    }
                }
            }
            catch (Exception)
            {
                FileLogLib.FileLog.Error("XCMP_MonitorReq");
            }
            return new XCMP_MonitorRep();
        }
        public XCMP_PwrRep XCMP_PwrReq(XCMP_PWR_OPERATION op, XCMP_PWR_LEVEL lvl)
        {
            // Power requests are accepted in both Normal and LTR modes.
            if (RadioOperationMode == RadioOperationMode.Normal || RadioOperationMode == RadioOperationMode.LTR)
            {
                XCMP_PwrReq r = new XCMP_PwrReq();
                r.operation = op;
                r.level = lvl;
                XNLPacket_XCMP p = SendXCMPPacket(r);
                if (p != null)
                    return new XCMP_PwrRep(p.bytes);
                return new XCMP_PwrRep();
            }
            return null;
        }

        public XCMP_CallControlRep XCMP_CallControlReq(XCMP_CALLCTRL_FUNC func,
            XCMP_CALLCTRL_CALLTYPE type, XCMP_CALLCTRL_REMOTE_ADDR_TYPE addrtype,
            uint addr, uint groupId)
        {
            if (RadioOperationMode == RadioOperationMode.Normal)
            {
                FileLogLib.FileLog.Debug("Tx XCMP_CallControlReq: " + func + ", " +
                    type + ", " + addrtype + ", " + addr + ", " + groupId);
                XCMP_CallControlReq r = new XCMP_CallControlReq();
                r.Func = func;
                r.CallType = type;
                r.remoteAddr.AddrType = addrtype;
                // The address size is fixed at 3. This matches the three-octet radio IDs built in
                // MototrboNetworkConfig.
                r.remoteAddr.AddrSize = 3;
                r.remoteAddr.Addr = addr;
                // A groupId of 0 means "no group" and sends an empty group list. No group ID of 0
                // can be sent.
                if (groupId == 0)
                {
                    r.GroupIds = new uint[0];
                }
                else
                {
                    r.GroupIds = new uint[] { groupId };
                }
                XNLPacket_XCMP p = SendXCMPPacket(r);
                if (p != null)
                    return new XCMP_CallControlRep(p.bytes);
                return new XCMP_CallControlRep();
            }
            return null;
        }

        public XCMP_RRCtrlRep XCMP_RRCtrlReq(XCMP_RRCTRL_FEATURE feature,
            XCMP_RRCTRL_OPERTATION operation, XCMP_CALLCTRL_REMOTE_ADDR_TYPE addrtype, uint addr)
        {
            if (RadioOperationMode == RadioOperationMode.Normal)
            {
                XCMP_RRCtrlReq r = new XCMP_RRCtrlReq();
                r.feature = feature;
                r.operation = operation;
                r.remoteAddr.AddrType = addrtype;
                // The address size is fixed at 3, the same as in XCMP_CallControlReq.
                r.remoteAddr.AddrSize = 3;
                r.remoteAddr.Addr = addr;
                XNLPacket_XCMP p = SendXCMPPacket(r);
                if (p != null)
                    return new XCMP_RRCtrlRep(p.bytes);
                return new XCMP_RRCtrlRep();
            }
            return null;
        }

        public uint GetMototrboId()
        {
            // Returns 0 when the mode is refused or the radio does not reply. Treat 0 as
            // "unknown".
            if (RadioOperationMode == RadioOperationMode.Normal || RadioOperationMode == RadioOperationMode.LTR)
            {
                XCMP_RStatusReq rsReq = new XCMP_RStatusReq();
                rsReq.Condition = RSTATUS_CONDITIION.MOTOTRBO_ID;
                XNLPacket_XCMP r = SendXCMPPacket(rsReq);
                if (r != null)
                {
                    XCMP_RStatusReply rp = new XCMP_RStatusReply(r.bytes);
                    return rp.MototrboId;
                }
            }
            return 0;
        }

        public RSTATUS_SIGNALING_MODE? GetMototrboSignalingMode()
        {
            // Returns null when the mode is refused or the radio does not reply.
            if (RadioOperationMode == RadioOperationMode.Normal || RadioOperationMode == RadioOperationMode.LTR)
            {
                XCMP_RStatusReq rsReq = new XCMP_RStatusReq();
                rsReq.Condition = RSTATUS_CONDITIION.SIGNALING_MODE;
                XNLPacket_XCMP res = SendXCMPPacket(rsReq);
                if (res != null)
                {
                    XCMP_RStatusReply rp = new XCMP_RStatusReply(res.bytes);
                    return rp.SignalMode;
                }
            }
            return null;
        }
    }
}
