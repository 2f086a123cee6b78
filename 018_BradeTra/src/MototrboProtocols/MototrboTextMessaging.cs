/*
 * Sends private and group text messages over a priority data socket and handles incoming text
 * protocol frames. Each private send gets a TMS id and a per-radio 5-bit sequence number, linked
 * in a list. An incoming ack frame (Ctrl set, PDU type 0xF) with a matching radio and sequence is
 * then reported through OnTextAck with that TMS id. Incoming text frames (PDU type 0, Ctrl clear)
 * are acknowledged and raised through OnReceiveText. After each send the caller waits up to 1 s
 * for an ICMP "destination host unreachable" for the target, which becomes a RadioBusyException.
 * Connect must run before sending, and lock(this) guards the shared counters and lists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Threading;
using System.Timers;
using ValneTia.Common;
using ValneTia.Net;
using System.Diagnostics;
using FileLogLib;
using System.Linq;

namespace MototrboProtocols
{
    public class RadioBusyException : Exception
    {
        public RadioBusyException(string msg) : base(msg) { }
    }

    public class MototrboTextMessaging : IDisposable
    {
        const string TMS_LOG = "TMSLog";

        public event OnReceiveTextDel OnReceiveText;
        public event OnTextAckDel OnTextAck;

        #region Propertiess
        int port = 0;
        string mototrboip;
        IPEndPoint targetEndpoint;
        /// <summary>
        /// Holds the last sequence number handed out per radio id.
        /// </summary>
        Dictionary<uint, byte> seqHash = new Dictionary<uint, byte>();
        /// <summary>
        /// Pending private sends awaiting an ack. Entries are removed by a matching ack, by
        /// sequence reuse, or by the age purge.
        /// </summary>
        List<TMSIdToSeqLinker> tmsAckList = new List<TMSIdToSeqLinker>();
        ushort tmsIdCounter = 0;
        MotoTrboPriorityDataSocket priorityDataSender = null;
        /// <summary>
        /// Reset before each send and set by the ICMP handler when the current target is
        /// unreachable.
        /// </summary>
        ManualResetEvent rejectedTextEvent = new ManualResetEvent(false);
        #endregion

        #region constructors
        public MototrboTextMessaging()
        {
            // Purges linkers every 60 s. The timer is not kept in a field, so Dispose does not
            // stop it.
            System.Timers.Timer t = new System.Timers.Timer();
            t.Elapsed += new ElapsedEventHandler(removeOldLinkerTimer_Elapsed);
            t.Interval = 60000;
            t.Start();
        }
        #endregion

        #region public methods
        /// <summary>
        /// Reads and writes the socket's source, so Connect must have been called first.
        /// </summary>
        public IPAddress SourceAddress
        {
            get
            {
                return priorityDataSender.Source;
            }
            set
            {
                priorityDataSender.Source = value;
            }
        }

        ~MototrboTextMessaging()
        {
            Dispose();
        }

        public void Dispose()
        {
            Disconnect();
        }

        /// <summary>
        /// Unsubscribes before disposing so the old socket no longer calls into this object. A
        /// second call does nothing, because the field is then null.
        /// </summary>
        public void Disconnect()
        {
            if (priorityDataSender != null)
            {
                priorityDataSender.OnReceiveData -= socket_OnReceiveData;
                priorityDataSender.ICMPHeaderReceived -= socket_ICMPHeaderReceived;
                priorityDataSender.Dispose();
                priorityDataSender = null;
            }
        }

        /// <summary>
        /// Replaces any existing socket. The port is also used as the destination port for every
        /// send.
        /// </summary>
        public void Connect(int port)
        {
            Disconnect();
            this.port = port;
            priorityDataSender = new MotoTrboPriorityDataSocket(port);
            priorityDataSender.OnReceiveData += socket_OnReceiveData;
            priorityDataSender.ICMPHeaderReceived += socket_ICMPHeaderReceived;
        }
        #endregion

        #region socket methods

        void socket_OnReceiveData(MotoTrboPriorityDataSocket asyncSocket, Byte[] data, IPEndPoint remoteEndPoint, IPAddress interfaceIP)
        {
            ProcessIncomingData(remoteEndPoint, data);
        }

        /// <summary>
        /// Cycles through 1 to 65534 and never returns 0. For example, 65534 + 1 = 65535, which %
        /// 65535 gives 0 and is then bumped to 1.
        /// </summary>
        ushort GetNextTmsId()
        {
            lock (this)
            {
                tmsIdCounter = (ushort)((tmsIdCounter + 1) % 65535);
                if (tmsIdCounter == 0) tmsIdCounter = 1;
                return tmsIdCounter;
            }
        }

        /// <summary>
        /// The first call for a radio returns 1. Values then run to 31 and wrap to 0 (31 + 1 = 32,
        /// 32 % 32 = 0), matching the 0x1f mask applied to acks.
        /// </summary>
        byte GetNextSeqId(uint radioid)
        {
            byte prevSeq = 0;
            lock (this)
            {
                if (seqHash.ContainsKey(radioid))
                    prevSeq = seqHash[radioid];
                else prevSeq = 0;
                prevSeq = (byte)(prevSeq + 1);
                prevSeq = (byte)(prevSeq % 32);
                seqHash[radioid] = prevSeq;
                return prevSeq;
            }
        }

        /// <summary>
        /// Drops any older entry with the same radio and sequence first, so after 32 sends to a
        /// radio the reused sequence points only at the newest TMS id.
        /// </summary>
        void AddLinker(TMSIdToSeqLinker linker)
        {
            RemoveLinkers(linker.radioid, linker.seqid);
            lock (this)
            {
                tmsAckList.Add(linker);
            }
        }

        TMSIdToSeqLinker FindLinker(uint radioid, byte seq)
        {
            lock (this)
            {
                foreach (TMSIdToSeqLinker linker in tmsAckList)
                {
                    if (linker.radioid == radioid && linker.seqid == seq)
                    {
                        return linker;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Collects the matches first and removes them afterwards, because removing from a List
        /// during foreach throws.
        /// </summary>
        void RemoveLinkers(uint radioid, byte seq)
        {
            lock (this)
            {
                List<TMSIdToSeqLinker> toremove = new List<TMSIdToSeqLinker>();
                foreach (TMSIdToSeqLinker l in tmsAckList)
                {
                    TMSIdToSeqLinker linker = l;
                    if (linker.radioid == radioid && linker.seqid == seq)
                    {
                        toremove.Add(linker);
                    }
                }
                foreach (TMSIdToSeqLinker l in toremove)
                {
                    TMSIdToSeqLinker linker = l;
                    tmsAckList.Remove(linker);
                }
            }
        }

        /// <summary>
        /// Runs on a timer thread, hence the lock. With a 60 s interval, an entry lives between 120
        /// and 180 s before it is purged.
        /// </summary>
        void removeOldLinkerTimer_Elapsed(Object sender, ElapsedEventArgs e)
        {
            lock (this)
            {
                List<TMSIdToSeqLinker> toremove = new List<TMSIdToSeqLinker>();
                foreach (TMSIdToSeqLinker l in tmsAckList)
                {
                    TMSIdToSeqLinker linker = l;
                    if (DateTime.Now.Subtract(linker.created).TotalSeconds >= 120)
                    {
                        toremove.Add(linker);
                    }
                }
                foreach (TMSIdToSeqLinker l in toremove)
                {
                    TMSIdToSeqLinker linker = l;
                    tmsAckList.Remove(linker);
                }
            }
        }
        #endregion

        #region receiving

        void ProcessIncomingData(IPEndPoint endPoint, byte[] buffer)
        {
            FileLog.Debug(TMS_LOG, "ProcessIncomingData(): endPoint = " + endPoint + ",  buffer length = " + buffer.Length);
            uint srcRadioId = MototrboNetworkConfig.GetRadioIdFromAddress(endPoint.Address);
            TextProtocolMessage textMsg = new TextProtocolMessage(buffer);
            uint dstRadioId = MototrboNetworkConfig.GetRadioIdFromAddress(IPAddress.Parse("13.0.35.128"));
            // Frames that failed to parse have Size 0 and are ignored.
            if (textMsg.Size != 0)
            {
                // The ack goes out before the event is raised. Text is decoded as UTF-16
                // little-endian, matching SendTextTo, and is trimmed.
                if (!textMsg.Header.Ctrl && textMsg.Header.PDU_Type == 0) //TMS
                {
                    FileLog.Debug(TMS_LOG, "Send Ack:  endPoint = " + endPoint);
                    SendAck(endPoint, textMsg);
                    string text = Encoding.Unicode.GetString(textMsg.Data);
                    byte seq = textMsg.ExtHeaders.Count > 0 ? textMsg.ExtHeaders[0] : (byte)0;
                    FileLog.Debug(TMS_LOG, "OnReceiveText():  srcRadioId = " + srcRadioId + ",  text = " + text.Trim());
                    if (OnReceiveText != null)
                    {
                        OnReceiveText(srcRadioId, text.Trim());
                    }
                }
                else if (textMsg.Header.Ctrl && textMsg.Header.PDU_Type == 0xF)
                {
                    if (textMsg.ExtHeaders.Count > 0)
                    {
                        byte seq = (byte)(textMsg.ExtHeaders[0] & 0x1f);
                        TMSIdToSeqLinker linker = FindLinker(srcRadioId, seq);
                        if (linker != null)
                        {
                            lock (this)
                            {
                                tmsAckList.Remove(linker);
                            }
                            FileLog.Debug(TMS_LOG, "OnTextAck():  srcRadioId = " + srcRadioId + ",  tmsid = " + linker.tmsid);
                            if (OnTextAck != null)
                            {
                                // The first argument is the inverse of the frame's Ack bit. The
                                // linker was already removed, so a repeated ack raises nothing.
                                OnTextAck(!textMsg.Header.Ack, srcRadioId, linker.tmsid);
                            }
                        }
                    }
                }
            }
        }

        void SendAck(IPEndPoint endPoint, TextProtocolMessage textMsg)
        {
            // A frame without an extension header carries no sequence, so no ack is sent.
            if (textMsg.ExtHeaders.Count < 1) return;
            byte seq = (byte)(textMsg.ExtHeaders[0] & 0x1f);
            // The ack carries no address and no data, only the header and the echoed 5-bit
            // sequence, and goes back to the sender's endpoint.
            TextProtocolMessage ackMsg = new TextProtocolMessage();
            ackMsg.Header.PDU_Type = 0xF;
            ackMsg.Header.Ctrl = true;
            ackMsg.Header.Ack = false;
            ackMsg.Header.Ext = true;
            ackMsg.ExtHeaders.Add(seq);
            byte[] msgBytes = ackMsg.GetBytes();

            lock (this)
            {
                priorityDataSender.Send(msgBytes, TypeOfService.NormalData, endPoint);
            }
        }

        #endregion

        #region sending private text
        public ushort SendPrivateText(uint radioId, string text)
        {
            return SendPrivateText(radioId, text, TypeOfService.HighSpeedData);
        }

        /// <summary>
        /// Returns the TMS id that OnTextAck later reports. The link is registered before sending
        /// so an immediate ack can find it. Throws ArgumentException when no source address is set,
        /// the send's exception when it fails, and RadioBusyException on a rejection within 1 s.
        /// </summary>
        public ushort SendPrivateText(uint radioId, string text, TypeOfService typeOfService)
        {
            // If the send throws, this linker stays in the list until it is replaced by sequence
            // reuse or aged out.
            ushort tmsId = GetNextTmsId();
            byte seqId = GetNextSeqId(radioId);
            TMSIdToSeqLinker linker = new TMSIdToSeqLinker(tmsId, radioId, seqId);
            AddLinker(linker);
            SendTextTo(MototrboNetworkConfig.GetPrivateAddress(radioId), text, true, seqId, typeOfService);
            FileLog.Debug(TMS_LOG, "SendPrivateText(): radioId = " + radioId + ", tmsid = " + tmsId + ", seqid = " + seqId + ",  text = " + text);
            return tmsId;
        }
        #endregion

        #region sending group text
        public void SendGroupText(uint groupId, string text)
        {
            SendGroupText(groupId, text, TypeOfService.HighSpeedData);
        }

        /// <summary>
        /// Requests no ack and registers no linker, so group sends never raise OnTextAck. They can
        /// still throw RadioBusyException.
        /// </summary>
        public void SendGroupText(uint groupId, string text, TypeOfService typeOfService)
        {
            SendTextTo(MototrboNetworkConfig.GetGroupAddress((int)groupId), text, false, 0, typeOfService);
            FileLog.Debug(TMS_LOG, "SendGroupText(): groupId = " + groupId + ",  text = " + text);
            return;
        }
        #endregion

        #region sending general text
        /// <summary>
        /// Throws before sending when the socket has no source address. It blocks the caller for up
        /// to 1 s after every send while it waits for a rejection.
        /// </summary>
        void SendTextTo(string address, string text, bool ack, byte seqid, TypeOfService typeOfService)
        {
            Boolean throwBusy = false;

            if (priorityDataSender.Source == null)
            {
                throw new System.ArgumentException("no source ip");
            }

            try
            {
                TextProtocolMessage textMsg = new TextProtocolMessage();
                textMsg.Header.PDU_Type = 0x0;
                textMsg.Header.Ctrl = false;
                textMsg.Header.Ack = ack;
                // Ext is set so that the sequence byte follows the header as an extension header.
                textMsg.Header.Ext = true;
                // With AddressSize 0, GetBytes writes no address bytes, so the Address computed
                // below is not part of the frame.
                textMsg.AddressSize = 0;
                textMsg.ExtHeaders.Add(seqid);
                IPAddress addr = IPAddress.Parse(address);
                textMsg.Address = 0;
                byte[] addrBytes = addr.GetAddressBytes();
                for (int i = 0; i < addrBytes.Length; i++)
                {
                    textMsg.Address += (uint)addrBytes[i] * (uint)Math.Pow(256, i);
                }
                textMsg.Data = Encoding.Unicode.GetBytes(text);
                byte[] msgBytes = textMsg.GetBytes();
                IPEndPoint endPoint = new IPEndPoint(IPAddress.Parse(address), port);

                // Kept in a field so the ICMP handler can compare against the most recent target.
                targetEndpoint = new IPEndPoint(addr, port);
                // Reset right before the send so that an earlier rejection does not count against
                // this message.
                rejectedTextEvent.Reset();
                priorityDataSender.Send(msgBytes, typeOfService, targetEndpoint);
                bool isRejected = rejectedTextEvent.WaitOne(1000);
                if (isRejected)
                {
                    throwBusy = true;
                }
            }
            catch (Exception)
            {
                // A failed send or an address that does not parse reaches the caller, as the
                // message was not sent.
                throw;
            }

            // Thrown after the message was handed to the socket and an unreachable report for its
            // target arrived within the wait.
            if (throwBusy)
                throw new RadioBusyException("Unbuffered data discarded");
        }
        #endregion


        /// <summary>
        /// Only "destination host unreachable" is handled. The ICMP payload starts with the
        /// original IP header, whose destination is compared with the last target. Parse errors are
        /// swallowed, as is the null target before any send.
        /// </summary>
        void socket_ICMPHeaderReceived(MotoTrboPriorityDataSocket asyncSocket, ICMPHeader header, byte[] icmpPayload, IPEndPoint remoteEndpoint)
        {
            if (header.Type == ICMPHeader.ICMPType.DestinationUnreachable &&
                header.Code == ICMPHeader.ICMPCode.DestinationHostUnreachable)
            {
                int dataOffset = 0;
                try
                {
                    IPHeader ipHeader = IPHeader.Parse(icmpPayload, out dataOffset);
                    UDPHeader udpHeader = UDPHeader.Parse(icmpPayload.Skip(dataOffset).ToArray(), out dataOffset);
                    if (ipHeader.DstIP.Equals(targetEndpoint.Address))
                    {
                        rejectedTextEvent.Set();
                    }
                }
                catch
                {
                }
            }
        }
    }
}
