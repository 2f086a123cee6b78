/*
 * Sends location requests to radios over UDP and turns incoming LRRP report packets into
 * OnLocationReceive events. A maintenance timer fires every 4 s and drops expired priority radios.
 * A poll timer fires every 3 s, takes the least recently polled radio from the poll list,
 * alternating between priority and non-priority radios, and sends it an immediate request.
 * Requests and replies share pollRadioHash, whose entries hold each radio's last poll, last
 * response and last triggered-report times. When UseDemoLocationData is set and a radio has a
 * stored route, DemoRadioPath builds its reports locally instead of sending packets, and
 * EnableTest feeds circular-path reports through the same ProcessIncomingData step. Connect must
 * run before any request that goes over the air, because sending uses the socket it creates.
 */
namespace MototrboProtocols
{
    using System;
    using System.IO;
    using System.Net;
    using System.Timers;
    using System.Collections.Generic;
    using System.Threading;
    using System.Diagnostics;
    using System.Linq;
    using System.Text;
    using AsyncSocket;
    using FileLogLib;

    /// <summary>
    /// Implements the private Over-the-air location (LRRP) protocol
    /// </summary>
    public class MototrboLocation
        : IDisposable
    {
        /// <summary>
        /// Category name passed to FileLog for every location-related log entry in this class.
        /// </summary>
        const string GPS_LOG = "GPS";

        /// <summary>
        /// Notify when data has been received from a remote radio
        /// </summary>
        /// <param name="radioId">RadioId of remote radio</param>
        public delegate void OnLocationReceiveDel(uint radioId, LRRPDocumentMsg msg, LRRPDocumentType type, LRRPReportDocumentBody location);

        /// <summary>
        /// Notify when data has been received from a remote radio
        /// </summary>
        public event OnLocationReceiveDel OnLocationReceive;

        /// <summary>
        /// Notify when a request has been transmitted
        /// </summary>
        public delegate void OnLocationSendDel(uint radioId, LRRPDocumentMsg msg, LRRPDocumentType type);

        /// <summary>
        /// Notify when a request has been transmitted
        /// </summary>
        public event OnLocationSendDel OnLocationSend;

        /// <summary>
        /// Local UDP port given to Connect; it is also the destination port of every request while
        /// RadioPort is 0.
        /// </summary>
        int port = 0;
        UDPAsyncSocket socket = null;
        /// <summary>
        /// One entry per radio on the poll list, keyed by radio id; locking this dictionary also
        /// guards reads and writes of the entry fields in ProcessIncomingData and
        /// ImmediateLocationRequest.
        /// </summary>
        Dictionary<uint, RadioPollStruct> pollRadioHash = new Dictionary<uint, RadioPollStruct>();
        System.Timers.Timer pollRadioTimer;
        /// <summary>
        /// Radios from the poll list that are served on alternate poll turns; an entry is dropped
        /// by the maintenance timer once its priorityExpiration passes or once the radio leaves
        /// pollRadioHash.
        /// </summary>
        List<uint> priorityRadioPollList = new List<uint>();
        bool useDemoLocationData = false;
        Random rand = new Random();
        /// <summary>
        /// Selects which group the next poll turn serves; the poll timer flips it after every turn
        /// that passes the rate check.
        /// </summary>
        bool pollPriorityRadio = true;     
        /// <summary>
        /// Seconds a priority mark lasts after AddRadioToPollList; 0 turns off time-based expiry in
        /// maintenanceTimer_Elapsed.
        /// </summary>
        int priorityTimeoutSecs = 10;
        /// <summary>
        /// A radio polled fewer than this many seconds ago is skipped by GetNextPolledRadio.
        /// </summary>
        int minimumRadioPollSecs = 5;
        bool enablePolling = false;
        /// <summary>
        /// Raw value behind MinimumPollRateSecs; reads through the property never go below 10.
        /// </summary>
        int minimumPollRateSecs = 10;
        /// <summary>
        /// Set by every ImmediateLocationRequest, including direct calls from outside, so a manual
        /// request also pushes back the next background poll.
        /// </summary>
        DateTime lastPollRequestTime = DateTime.MinValue;
        bool suspend = false;
        /// <summary>
        /// Request id written into both triggered start and stop packets, so a stop refers to the
        /// same id the start used.
        /// </summary>
        uint progressReportRequestId = 250;

        /// <summary>
        /// Stored routes keyed by radio id; only radios listed here get simulated answers when
        /// UseDemoLocationData is on.
        /// </summary>
        Dictionary<uint, DemoRadioPath> demoRadioPaths = new Dictionary<uint, DemoRadioPath>();
        /// <summary>
        /// One running timer per radio with active simulated triggered reporting; the timer object
        /// is also how timer_Elapsed finds its radio.
        /// </summary>
        Dictionary<uint, System.Timers.Timer> triggeredDemos = new Dictionary<uint, System.Timers.Timer>();

        /// <summary>
        /// Constructor
        /// </summary>
        public MototrboLocation()
        {
            // The maintenance timer is held only by this local and its handler subscription; it
            // keeps running for the object's lifetime.
            System.Timers.Timer timer = new System.Timers.Timer();
            timer.Elapsed += new ElapsedEventHandler(maintenanceTimer_Elapsed);
            timer.Interval = 4000;
            timer.Start();


            // With 3 s ticks and the 10 s floor of MinimumPollRateSecs, a request sent on one tick
            // is followed no sooner than the fourth tick, about 12 s later.
            pollRadioTimer = new System.Timers.Timer();
            pollRadioTimer.Elapsed += new ElapsedEventHandler(pollRadioTimer_Elapsed);
            pollRadioTimer.Interval = 3000;
            pollRadioTimer.Start();


            // !!!!!DEMO stuff
            demoRadioPaths.Add(9081, new DemoRadioPath(mototrbo_lib.Properties.Resources._9081, 40, TimeSpan.FromMinutes(4.05), 5));
            // Arguments are route text, speed in mph, stop/start interval and speed variance; 9082
            // has a zero interval, so its simulated vehicle never stops.
            demoRadioPaths.Add(9082, new DemoRadioPath(mototrbo_lib.Properties.Resources._9082, 65, TimeSpan.Zero, 10));
            demoRadioPaths.Add(9083, new DemoRadioPath(mototrbo_lib.Properties.Resources._9083, 30, TimeSpan.FromMinutes(3.3), 5));
            demoRadioPaths.Add(9084, new DemoRadioPath(mototrbo_lib.Properties.Resources._9084, 50, TimeSpan.FromMinutes(2.1), 5));
            demoRadioPaths.Add(9085, new DemoRadioPath(mototrbo_lib.Properties.Resources._9085, 25, TimeSpan.FromMinutes(1.5), 5));
            demoRadioPaths.Add(9086, new DemoRadioPath(mototrbo_lib.Properties.Resources._9086, 45, TimeSpan.FromMinutes(1), 5));
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~MototrboLocation()
        {
            // The finalizer only closes the socket through Dispose.
            Dispose();
        }

        /// <summary>
        /// Destructor
        /// </summary>
        public void Dispose()
        {
            // Only the socket is released; the maintenance and poll timers are not stopped here.
            Disconnect();
        }

        /// <summary>
        /// Id encoded by SendTriggeredLocationRequest and SendTriggeredLocationStop; changing it
        /// between a start and a stop makes the stop carry a different id.
        /// </summary>
        public uint TriggeredPollRequestId
        {
            get
            {
                return progressReportRequestId;
            }
            set
            {
                progressReportRequestId = value;
            }
        }

        /// <summary>
        /// Enable periodic background polling for all provided RadioIds
        /// </summary>
        public bool EnablePolling
        {
            get
            {
                return enablePolling;
            }
            set
            {
                enablePolling = value;
            }
        }

        /// <summary>
        /// Suspend periodic background polling
        /// </summary>
        public bool Suspend
        {
            get
            {
                return suspend;
            }
            set
            {
                suspend = value;
            }
        }

        /// <summary>
        /// Periodic poll rate in seconds
        /// </summary>
        public int MinimumPollRateSecs
        {
            get
            {
                // The read is floored at 10: a stored 3 reads as 10, a stored 30 reads as 30.
                return Math.Max(minimumPollRateSecs, 10);
            }
            set
            {
                minimumPollRateSecs = value;
            }
        }

        /// <summary>
        /// Determines if location data for the demo radios is simulated
        /// from stored routes instead of being requested over the air.
        /// </summary>
        public bool UseDemoLocationData
        {
            get
            {
                return useDemoLocationData;
            }
            set
            {
                useDemoLocationData = value;
            }
        }

        /// <summary>
        /// Connect to network and start listening. The polling function is not started automatically.
        /// </summary>
        /// <param name="port">UDP Port to which we should are listening for response packets</param>
        public void Connect(int port)
        {
            // Disconnect first, so calling Connect again replaces the old socket instead of
            // leaving two listeners; the same socket both receives replies and sends requests.
            Disconnect();
            this.port = port;
            socket = new UDPAsyncSocket(port);
            // Every received datagram reaches socket_OnReceiveData on the socket's thread.
            socket.OnReceiveData += new OnUDPAsyncSocketReceiveDataDel(socket_OnReceiveData);
        }

        /// <summary>
        /// UDP port the radios take requests on. 0, the default, means the port given to Connect,
        /// as on a radio network; a radio stand-in on this host needs a port of its own.
        /// </summary>
        public int RadioPort { get; set; }

        /// <summary>
        /// Disconnectt from network.
        /// </summary>
        public void Disconnect()
        {
            if (socket != null)
            {
                // Unsubscribing with a new delegate works because delegates with the same target
                // and method compare equal.
                socket.OnReceiveData -= new OnUDPAsyncSocketReceiveDataDel(socket_OnReceiveData);
                socket.Dispose();
                socket = null;
            }
        }

        /// <summary>
        /// The sender is found from its IP address through MototrboNetworkConfig, not from the
        /// packet contents. The try block also covers ProcessIncomingData, so an exception thrown
        /// by an OnLocationReceive handler is logged as a parse failure as well.
        /// </summary>
        private void socket_OnReceiveData(UDPAsyncSocket asyncSocket, byte[] data, IPEndPoint remoteEndPoint, IPAddress interfaceIP)
        {
            if (data.Length > 0)
            {
                try
                {
                    uint radioId = MototrboNetworkConfig.GetRadioIdFromAddress(remoteEndPoint.Address);
                    LRRPDocument doc = new LRRPDocument(data);
                    ProcessIncomingData(radioId, doc);
                }
                catch (Exception ex)
                {
                    FileLog.Error("LRRPDocument parse failure: " + ex.Message);
                }
            }
            else
            {
                FileLog.Warning(GPS_LOG, "Received empty packet from " + remoteEndPoint);
            }
        }

        /// <summary>
        /// Generates a 32bit unique request Id
        /// </summary>
        /// <returns></returns>
        private uint GetUniqueRequestId()
        {
            // Random.Next returns a non-negative int, so the top bit of the id is always clear.
            return (uint)rand.Next();
        }

        /// <summary>
        /// Membership test under the priority list's lock.
        /// </summary>
        public bool IsRadioPriority(uint radioId)
        {
            lock (priorityRadioPollList)
            {
                return priorityRadioPollList.Contains(radioId);
            }
        }

        /// <summary>
        /// Returns a copy of the keys, so callers may iterate it while the poll list changes.
        /// </summary>
        public uint[] GetRadioPollList()
        {
            List<uint> list = new List<uint>(pollRadioHash.Keys);
            return list.ToArray();
        }

        /// <summary>
        /// Background thread excutes this event every
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pollRadioTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // While suspended, the timer keeps ticking but sends nothing, and lastPollRequestTime
            // is left unchanged.
            if (suspend == false)
            {
                if (enablePolling && DateTime.Now.Subtract(lastPollRequestTime).TotalSeconds >= MinimumPollRateSecs)
                {
                    // No priority radios exist, so this turn serves the ordinary radios instead of
                    // doing nothing.
                    if (pollPriorityRadio && priorityRadioPollList.Count == 0)
                    {
                        pollPriorityRadio = false;
                    }

                    // Every polled radio is a priority radio, so this turn serves them. With an
                    // empty poll list both counts are 0, the turn ends up on priority, no radio is
                    // found, and nothing is sent.
                    if (!pollPriorityRadio && pollRadioHash.Count == priorityRadioPollList.Count)
                    {
                        pollPriorityRadio = true;
                    }

                    // Example: poll list {1,2,3} with priority {1} gives turns 1, then the older
                    // of 2 and 3, then 1 again, and so on.
                    uint radioId = GetNextPolledRadio(pollPriorityRadio);
                    if (radioId > 0)
                    {
                        // The label reflects the group of this turn, because the flip happens only
                        // afterwards.
                        Console.WriteLine(DateTime.Now.ToLongTimeString() + "  " + (pollPriorityRadio ? "Poll GPS Priority: " : "Poll GPS: ") + radioId);
                        ImmediateLocationRequest(radioId);
                    }

                    // The flip happens even when no radio was eligible, so an empty group costs
                    // one turn before the other group is served.
                    pollPriorityRadio = !pollPriorityRadio;
                }
            }
        }

        /// <summary>
        /// Keeps only radios whose priority status matches the requested group and that were last
        /// polled at least minimumRadioPollSecs ago, then returns the one with the oldest
        /// lastPolled. Newly added radios carry DateTime.MinValue and therefore come first; on a
        /// tie, the first in dictionary order wins. It returns 0 when none qualifies, so radio id 0
        /// can never be polled.
        /// </summary>
        private uint GetNextPolledRadio(bool priority)
        {
            RadioPollStruct found = null;
            uint foundRadio = 0;
            lock (pollRadioHash)
            {
                foreach (uint radioId in pollRadioHash.Keys)
                {
                    RadioPollStruct item = pollRadioHash[radioId];
                    bool isPriority = priorityRadioPollList.Contains(radioId);
                    // The condition is true exactly when priority equals isPriority.
                    if (!(priority && !isPriority || !priority && isPriority))
                    {
                        if (DateTime.Now.Subtract(item.lastPolled).TotalSeconds >= minimumRadioPollSecs)
                        {
                            if (found == null || item.lastPolled < found.lastPolled)
                            {
                                found = item;
                                foundRadio = radioId;
                            }
                        }
                    }
                }
            }
            return foundRadio;
        }

        /// <summary>
        /// Called from the socket thread, from demo threads and from the test timer. Only report
        /// documents with a report body for immediate or triggered location go further. The poll
        /// entry is updated only if the radio is on the poll list, but the event is raised for any
        /// radio.
        /// </summary>
        private void ProcessIncomingData(uint srcRadioId, LRRPDocument doc)
        {
            string debugStr = "Rx GPS (" + srcRadioId + "):  " + doc.ToString();
            FileLog.Debug(GPS_LOG, debugStr);
            Console.WriteLine(debugStr);

            if (doc.DocumentDef.Type == LRRPDocumentType.Report && doc.DocumentBody is LRRPReportDocumentBody)
            {
                LRRPReportDocumentBody body = (LRRPReportDocumentBody)doc.DocumentBody;

                if (doc.DocumentDef.Msg == LRRPDocumentMsg.ImmediateLocation || doc.DocumentDef.Msg == LRRPDocumentMsg.TriggeredLocation)
                {
                    lock (pollRadioHash)
                    {
                        if (pollRadioHash.ContainsKey(srcRadioId))
                        {
                            RadioPollStruct pollItem = pollRadioHash[srcRadioId];
                            // Stores the latest report and response time on the shared entry; the
                            // entry is the same object GetNextPolledRadio reads.
                            pollItem.locationReport = body;
                            pollItem.lastReponseTime = DateTime.Now;
                            // Only triggered reports stamp lastTriggeredLocationTime, which
                            // TimeSinceLastTriggeredReport measures from.
                            if (doc.DocumentDef.Msg == LRRPDocumentMsg.TriggeredLocation && doc.DocumentDef.Type == LRRPDocumentType.Report)
                            {
                                pollItem.lastTriggeredLocationTime = DateTime.Now;
                            }
                        }
                    }

                    // The event is raised outside the lock, so handlers can call back into the
                    // poll-list methods.
                    if (OnLocationReceive != null) OnLocationReceive(srcRadioId, doc.DocumentDef.Msg, doc.DocumentDef.Type, body);
                }
            }
        }

        /// <summary>
        /// A radio that is not on the poll list reports zero elapsed time rather than an error.
        /// </summary>
        public TimeSpan TimeSinceLastTriggeredReport(uint radioId)
        {
            lock (pollRadioHash)
            {
                if (pollRadioHash.ContainsKey(radioId))
                {
                    return DateTime.Now.Subtract(pollRadioHash[radioId].lastTriggeredLocationTime);
                }
            }
            return TimeSpan.FromSeconds(0);
        }

        /// <summary>
        /// Periodic maintenance timer.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void maintenanceTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Expired ids are collected first and removed in a second pass, so the priority list
            // is not changed while a copy of it is being walked.
            List<uint> expiredList = new List<uint>();

            // Copies the priority list so that the loop is not affected by AddRadioToPollList
            // changes made on other threads.
            uint[] prList = priorityRadioPollList.ToArray();
            foreach (uint radioId in prList)
            {
                RadioPollStruct pollItem = null;
                lock (pollRadioHash) { pollRadioHash.TryGetValue(radioId, out pollItem); }
                if (pollItem == null)
                {
                    expiredList.Add(radioId);
                }
                else if (priorityTimeoutSecs != 0 && DateTime.Now >= pollItem.priorityExpiration)
                {
                    expiredList.Add(radioId);
                }
            }

            foreach (uint radioId in expiredList)
            {
                lock (priorityRadioPollList)
                {
                    priorityRadioPollList.Remove(radioId);
                }
            }
        }

        /// <summary>
        /// Empties both collections; each is cleared under its own lock.
        /// </summary>
        public void ClearRadioPollList()
        {
            lock (pollRadioHash) { pollRadioHash.Clear(); }
            lock (priorityRadioPollList) { priorityRadioPollList.Clear(); }
        }

        /// <summary>
        /// Removes the radio from both lists; a missing id is ignored by both Remove calls.
        /// </summary>
        public void RemoveRadioFromPollList(uint radioId)
        {
            lock (pollRadioHash) { pollRadioHash.Remove(radioId); }
            lock (priorityRadioPollList) priorityRadioPollList.Remove(radioId);
        }

        /// <summary>
        /// An existing entry keeps its poll and response times. A call with priority true resets
        /// the expiry to priorityTimeoutSecs from now, and a call with priority false leaves an
        /// existing priority mark in place.
        /// </summary>
        public void AddRadioToPollList(uint radioId, bool priority)
        {
            RadioPollStruct pollItem = null;

            lock (pollRadioHash)
            {
                if (pollRadioHash.ContainsKey(radioId))
                {
                    pollItem = pollRadioHash[radioId];
                }
                else
                {
                    pollItem = new RadioPollStruct();
                    pollItem.radioId = radioId;
                    // MinValue makes a newly added radio the oldest, so GetNextPolledRadio picks
                    // it on its group's next turn.
                    pollItem.lastPolled = DateTime.MinValue;
                    pollItem.lastReponseTime = DateTime.MinValue;
                    pollRadioHash[radioId] = pollItem;
                }
            }

            if (pollItem != null && priority)
            {                
                // The expiry is written outside the pollRadioHash lock; the maintenance timer
                // reads it on the next tick.
                pollItem.priorityExpiration = DateTime.Now.AddSeconds(priorityTimeoutSecs);
                lock (priorityRadioPollList) { if (!priorityRadioPollList.Contains(radioId)) priorityRadioPollList.Add(radioId); }
            }
        }

        /// <summary>
        /// Starts periodic reporting at timeSecs intervals, either by sending a request packet or
        /// by starting a demo timer. OnLocationSend is raised in both cases. The radio's address is
        /// looked up even when the demo branch is taken.
        /// </summary>
        public void SendTriggeredLocationRequest(uint radioId, int timeSecs)
        {
            string debugStr = "Tx GPS Triggered Request: " + radioId;
            Console.WriteLine(debugStr);
            FileLog.Debug(GPS_LOG, debugStr);

            string addressStr = MototrboNetworkConfig.GetPrivateAddress(radioId);

            if (UseDemoLocationData && demoRadioPaths.ContainsKey(radioId))
            {
                StartTriggeredDemo(radioId,timeSecs);
            }
            else
            {

                //  uint32  - progress report ID

#pragma warning disable 675
                MemoryStream stream = new MemoryStream();
                // Header is a document token byte followed by a length byte that is patched once
                // the packet is complete.
                stream.WriteByte((byte)LRRPDocumentDef.GetToken(LRRPDocumentMsg.TriggeredLocation, LRRPDocumentType.Request, false));
                stream.WriteByte(0);                          // Length of bytes to be appended after this byte
                stream.WriteByte((byte)0x22);                 // Link msgtype token

                // The request id comes from TriggeredPollRequestId; the four fixed bytes after it
                // are sent as they stand, ahead of the interval value.
                byte[] reqIdBytes = LRRPBinaryEncoding.OpaqueValToBytes(TriggeredPollRequestId);
                stream.Write(reqIdBytes, 0, reqIdBytes.Length);
                stream.WriteByte((byte)0x52);
                stream.WriteByte((byte)0x62);
                stream.WriteByte((byte)0x34);
                stream.WriteByte((byte)0x31);

                // The interval is written with the variable-length unsigned encoding, so its byte
                // count depends on its value.
                byte[] priBytes = LRRPBinaryEncoding.UIntVarToBytes((uint)timeSecs);
                stream.Write(priBytes, 0, priBytes.Length);


                byte[] reqBytes = stream.ToArray();
                // Length counts every byte after the first two; for example, a 12-byte packet gets
                // 10.
                reqBytes[1] = (byte)(reqBytes.Length - 2);

                // RadioPort, when set, overrides the listening port as the destination.
                IPEndPoint endpoint = new IPEndPoint(IPAddress.Parse(addressStr), RadioPort != 0 ? RadioPort : port);
                socket.SendAsync(reqBytes, endpoint);  
            }


            if (OnLocationSend != null)
            {
                OnLocationSend(radioId, LRRPDocumentMsg.TriggeredLocation, LRRPDocumentType.Request);
            }  
        }

        /// <summary>
        /// Builds the same header as the triggered request but ends after the request id, with no
        /// interval. In demo mode it stops that radio's timer instead of sending.
        /// </summary>
        public void SendTriggeredLocationStop(uint radioId)
        {
            string debugStr = "Tx GPS Trigger Stop: " + radioId;
            Console.WriteLine(debugStr);
            FileLog.Debug(GPS_LOG, debugStr);

            string addressStr = MototrboNetworkConfig.GetPrivateAddress(radioId);

            if (UseDemoLocationData && demoRadioPaths.ContainsKey(radioId))
            {
                StopTriggeredDemo(radioId);
            }
            else
            {
                //  uint32  - progress report ID
             
#pragma warning disable 675
                MemoryStream stream = new MemoryStream();
                stream.WriteByte((byte)LRRPDocumentDef.GetToken(LRRPDocumentMsg.TriggeredLocationStop, LRRPDocumentType.Request, false));
                stream.WriteByte(0);                          // Length of bytes to be appended after this byte
                stream.WriteByte((byte)0x22);                 // Link msgtype token

                byte[] reqIdBytes = LRRPBinaryEncoding.OpaqueValToBytes(TriggeredPollRequestId);
                stream.Write(reqIdBytes, 0, reqIdBytes.Length);

                byte[] reqBytes = stream.ToArray();
                reqBytes[1] = (byte)(reqBytes.Length - 2);

                IPEndPoint endpoint = new IPEndPoint(IPAddress.Parse(addressStr), RadioPort != 0 ? RadioPort : port);
                socket.SendAsync(reqBytes, endpoint);
            }


            if (OnLocationSend != null)
            {
                OnLocationSend(radioId, LRRPDocumentMsg.TriggeredLocationStop, LRRPDocumentType.Request);
            }
        }


        /// <summary>
        /// The LRRPS is initiated by the application and sent to the LRRPC over the air. 
        /// </summary>
        /// <param name="radioId">RadioId of the radio whose location is requested</param>
        public void ImmediateLocationRequest(uint radioId)
        {
            string debugStr = "Tx GPS Immediate Request: " + radioId;
            Console.WriteLine(debugStr);
            FileLog.Debug(GPS_LOG, debugStr);
            // The time is stamped before sending, so the background rate limit counts this request
            // even if the send fails.
            lastPollRequestTime = DateTime.Now;

            lock (pollRadioHash)
            {
                if (pollRadioHash.ContainsKey(radioId))
                {
                    RadioPollStruct pollStruct = pollRadioHash[radioId];
                    // Marking lastPolled here makes a direct request also push the radio to the
                    // back of GetNextPolledRadio's order.
                    pollStruct.lastPolled = DateTime.Now;
                }
            }

            string addressStr = MototrboNetworkConfig.GetPrivateAddress(radioId);

            if (UseDemoLocationData && demoRadioPaths.ContainsKey(radioId))
            {
                // The simulated reply runs on a thread-pool thread, because SendDemoData sleeps
                // before answering an immediate request.
                new SendDemoDataDel(SendDemoData).BeginInvoke(radioId, demoRadioPaths[radioId], LRRPDocumentMsg.ImmediateLocation, null, null);
            }
            else
            {
#pragma warning disable 675
                // Fixed 10-byte packet; its second byte, 0x08, equals the 8 bytes that follow the
                // first two, as in the triggered packets. Bytes 4 to 7 receive the request id.
                byte[] reqBytes = { 0x05, 0x08, 0x22, 0x04, 0, 0, 0, 0, 0x51, 0x62 };
                // On a little-endian host BitConverter yields the least significant byte first, so
                // copying in reverse places the id most significant byte first. For example,
                // 0x01020304 becomes 01 02 03 04 at offsets 4 to 7.
                byte[] id = BitConverter.GetBytes(GetUniqueRequestId());
                reqBytes[4] = id[3];
                reqBytes[5] = id[2];
                reqBytes[6] = id[1];
                reqBytes[7] = id[0];
            
                IPEndPoint endpoint = new IPEndPoint(IPAddress.Parse(addressStr), RadioPort != 0 ? RadioPort : port);
                socket.SendAsync(reqBytes, endpoint);
            }

            if (OnLocationSend != null)
            {
                OnLocationSend(radioId, LRRPDocumentMsg.ImmediateLocation, LRRPDocumentType.Request);
            }  
        }

        #region Helper Functions




        /// <summary>
        /// Draws random bytes until the first one exceeds 48, a check made for lengths 1 and 2,
        /// then packs them most significant first. For example, {0x40, 0x05} gives 0x4005, which is
        /// 16389.
        /// </summary>
        private uint GenerateRequestId(int byteLen)
        {
            byte[] bytes = new byte[byteLen];
            while (true)
            {
                rand.NextBytes(bytes);
                if (byteLen == 1 && bytes[0] > 48)
                {
                    break;
                }
                else if (byteLen == 2 && bytes[0] > 48)
                {
                    break;
                }
            }

            uint val = 0;
            for (int i = 0; i < bytes.Length; i++)
            {
                val <<= 8;
                val += bytes[i];
            }

            return val;
        }
        #endregion


        #region Demo Simulator

        delegate void GetLocation_Async_Del(int timeout);
        /// <summary>
        /// Signature used with BeginInvoke in ImmediateLocationRequest to run SendDemoData
        /// asynchronously.
        /// </summary>
        delegate void SendDemoDataDel(uint radioId, DemoRadioPath path, LRRPDocumentMsg requestType);

        /// <summary>
        /// Only one timer per radio: starting again while one runs keeps the old interval.
        /// System.Timers.Timer rejects an interval of 0, so timeSecs must be positive.
        /// </summary>
        private void StartTriggeredDemo(uint radioId, int timeSecs)
        {
            lock (triggeredDemos)
            {
                if (!triggeredDemos.ContainsKey(radioId))
                {
                    System.Timers.Timer timer = new System.Timers.Timer(timeSecs * 1000);
                    timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
                    timer.Start();
                    triggeredDemos[radioId] = timer;
                }
            }
        }

        /// <summary>
        /// Runs on a timer thread for each tick of a radio's demo timer and produces a triggered
        /// report at once.
        /// </summary>
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // A result of 0 means the timer was removed by StopTriggeredDemo between the tick and
            // this lookup, so nothing is sent.
            uint radioId = GetRadioIdFromTimer((System.Timers.Timer)sender);
            if (radioId > 0)
            {
                DemoRadioPath path = demoRadioPaths[radioId];
                if (path != null)
                {
                    SendDemoData(radioId, path, LRRPDocumentMsg.TriggeredLocation);
                }
            }
        }

        /// <summary>
        /// Linear search by reference over the running timers; it returns 0 when the timer is no
        /// longer registered.
        /// </summary>
        private uint GetRadioIdFromTimer(System.Timers.Timer timer)
        {
            lock (triggeredDemos)
            {
                foreach (uint radioId in triggeredDemos.Keys)
                {
                    if (triggeredDemos[radioId] == timer)
                    {
                        return radioId;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Unsubscribing before Stop keeps a tick that is already queued from mapping back to this
        /// radio, because the id lookup fails once the entry is removed.
        /// </summary>
        private void StopTriggeredDemo(uint radioId)
        {
            lock (triggeredDemos)
            {
                if (triggeredDemos.ContainsKey(radioId))
                {
                    System.Timers.Timer timer = triggeredDemos[radioId];
                    timer.Elapsed -= timer_Elapsed;
                    timer.Stop();
                    triggeredDemos.Remove(radioId);
                }
            }
        }

        /// <summary>
        /// This is an simulated example of the background radio process. This function started from a threadpool task.
        /// </summary>
        /// <param name="radioId">RadioId of the simulated radio</param>
        /// <param name="path">Route the simulated radio travels</param>
        /// <param name="requestType">Type of location request being answered</param>
        void SendDemoData(uint radioId, DemoRadioPath path, LRRPDocumentMsg requestType)
        {
            // Only immediate requests wait, a random 4000 to 14999 ms; triggered reports are
            // already paced by their timer.
            if (requestType == LRRPDocumentMsg.ImmediateLocation)
            {
                Thread.Sleep(rand.Next(4000, 15000));  // !!!!! Just for demo purposes, has nothing to do with the actual timeouts
            }

            LRRPDocument doc = new LRRPDocument();

            // A report-type definition lets ProcessIncomingData treat the simulated document the
            // same way as a received one.
            doc.DocumentDef = new LRRPDocumentDef(requestType, LRRPDocumentType.Report, 0, false);
            doc.DocumentBody = path.GetLocation();

            ProcessIncomingData(radioId, doc);
        }
        #endregion


        #region "Test function"

        /// <summary>
        /// State for EnableTest: range of radio ids, report period, the driving timer and the index
        /// of the last radio reported.
        /// </summary>
        uint testTotalRadios = 0;
        TimeSpan testUpdatePeriod = TimeSpan.Zero;
        System.Threading.Timer testTimer = null;
        uint testCurrentRadio = 0;
        uint testStartId = 0;

        /// <summary>
        /// Enables or disables simulated location reports for a range of radios
        /// </summary>
        /// <param name="enabled"></param>
        /// <param name="totalRadios"></param>
        /// <param name="updatePeriod"></param>
        public void EnableTest(bool enabled, uint startId, uint totalRadios, TimeSpan updatePeriod)
        {
            if (enabled == true && totalRadios > 0 && updatePeriod.TotalSeconds > 0)
            {
                testTotalRadios = totalRadios;
                testUpdatePeriod = updatePeriod;
                testStartId = startId;

                radioPaths = new CircularRadioPath[testTotalRadios];

                for (int i = 0; i < radioPaths.Length; i++)
                {
                    // Size and speed are passed unchanged to CircularRadioPath for every radio.
                    double size = 60;
                    double speedMph = 10;

                    // Each center is shifted by a random amount within plus or minus 0.06 degrees
                    // in latitude and longitude from a fixed point.
                    double centerLat = 39.09829 + ((rand.NextDouble() * 2.0) - 1.0) * 0.06;
                    double centerLng = -84.508896 + ((rand.NextDouble() * 2.0) - 1.0) * 0.06;

                    // Random starting fraction in [0, 1), so the radios do not move in step.
                    double startPosition = rand.NextDouble();
                    radioPaths[i] = new CircularRadioPath(centerLat, centerLng,
                                                          size, speedMph, startPosition);
                }


                // A dueTime of zero sends the first report right away.
                testTimer = new System.Threading.Timer(RunTest, null, TimeSpan.Zero, new TimeSpan(updatePeriod.Ticks / testTotalRadios));
            }
            else
            {
                testTimer = null;
                // With an empty array, ticks that are still arriving fall through the bounds check
                // in RunTest and send nothing.
                radioPaths = new CircularRadioPath[0];
            }
        }

        CircularRadioPath[] radioPaths = new CircularRadioPath[0];



        /// <summary>
        /// The index is advanced before use, so with 3 radios the order is 1, 2, 0, 1, and so on;
        /// the first report goes to startId + 1.
        /// </summary>
        void RunTest(object obj)
        {
            testCurrentRadio = (testCurrentRadio + 1) % testTotalRadios;
            if (testCurrentRadio < radioPaths.Length)
            {
                LRRPDocument doc = new LRRPDocument();
                doc.DocumentDef = new LRRPDocumentDef(LRRPDocumentMsg.TriggeredLocation, LRRPDocumentType.Report, 0, false);
                doc.DocumentBody = radioPaths[testCurrentRadio].GetLocation();
                ProcessIncomingData(testCurrentRadio + testStartId, doc);
            }
        }
        #endregion
    }


    /// <summary>
    /// Route point; Time holds the travel time from the first point of the route to this one.
    /// </summary>
    class LatLng
    {
        public double Lat;
        public double Lng;
        public TimeSpan Time;
    }

    /// <summary>
    /// Reads a route from text, gives each point a cumulative arrival time at the configured speed,
    /// and maps a running clock onto the looping route with linear interpolation, small position
    /// jitter and periodic stops.
    /// </summary>
    class DemoRadioPath
    {
        /// <summary>
        /// Widths of the random position jitter; each report moves the point by up to half of these
        /// in either direction.
        /// </summary>
        const double LatError = 0.00011;
        const double LonError = 0.000061;


        TimeSpan routeTotalTime;
        List<LatLng> pts = new List<LatLng>();
        float speedMph = 0;
        /// <summary>
        /// Zero means the vehicle never stops; otherwise it alternates between moving and stopped
        /// windows of this length.
        /// </summary>
        readonly TimeSpan startStopInterval = TimeSpan.Zero;
        float speedVariance = 0;
        Random rand = new Random();
        /// <summary>
        /// Route clock, advanced only while the vehicle moves; the route position is this value
        /// taken modulo routeTotalTime.
        /// </summary>
        DateTime currentPositionTime = DateTime.UtcNow;
        /// <summary>
        /// On the first moving call this is MinValue, so the clock jumps by the whole time since
        /// MinValue; as positions are taken modulo the route time, this only shifts the starting
        /// point on the loop.
        /// </summary>
        DateTime lastPositionTime = DateTime.MinValue;

        /// <summary>
        /// Each line must hold "lat,lng" as its first two comma-separated fields; lines that fail
        /// to parse, such as blank or header lines, are skipped silently by the empty catch.
        /// </summary>
        public DemoRadioPath(string data, float speedMph, TimeSpan startStopInterval, float speedVariance)
        {
            this.speedMph = speedMph;
            this.startStopInterval = startStopInterval;
            this.speedVariance = speedVariance;

            // Parse points from file
            string[] lines = data.Split('\n');
            foreach (string line in lines)
            {
                string[] words = line.Split(',');
                try
                {
                    LatLng ll = new LatLng();
                    ll.Lat = double.Parse(words[0]);
                    ll.Lng = double.Parse(words[1]);
                    pts.Add(ll);
                }
                catch
                {
                }
            }

            // Closing the loop gives the last point the full route time, so every time modulo
            // routeTotalTime falls inside some segment; the wrap segment in GetRouteTotalMiles
            // then has zero length.
            if (pts.Count > 0)
            {
                // Make sure the demark path is again so our accumulator always returns valid data
                if (pts[0].Lat != pts[pts.Count - 1].Lat || pts[0].Lng != pts[pts.Count - 1].Lng)
                {
                    LatLng ll = new LatLng();
                    ll.Lat = pts[0].Lat;
                    ll.Lng = pts[0].Lng;
                    pts.Add(ll);
                }


                // Computes the travel time from point to point and total travel time
                TimeSpan accum = TimeSpan.FromSeconds(0);
                // Example: a 2-mile segment at 40 mph takes 0.05 h, so the next point's Time is 3
                // minutes later than this one's.
                pts[0].Time = accum;
                for (int i = 1; i < pts.Count; i++)
                {
                    LatLng a = pts[i - 1];
                    LatLng b = pts[i];

                    double dist = distance(a.Lat, a.Lng, b.Lat, b.Lng);

                    double hours = dist / speedMph;
                    TimeSpan span = TimeSpan.FromHours(hours);
                    accum = accum.Add(span);
                    b.Time = accum;
                }
            }

            routeTotalTime = GetRouteTotalTravelTime();
        }

        /// <summary>
        /// When no segment contains the current time, it returns a report with
        /// QueryInfoNotAttainable, position 0,0 and speed -1 instead of a position.
        /// </summary>
        public LRRPReportDocumentBody GetLocation()
        {
            LRRPReportDocumentBody body = new LRRPReportDocumentBody();

            LatLng ll = GetLatLngFromTime(GetTimeAccumulator());
            if (ll != null)
            {
                body.DateTime = DateTime.UtcNow;
                body.Lat = (float)(ll.Lat + ((rand.NextDouble() * 2.0) - 1.0) * (LatError / 2.0));
                body.Long = (float)(ll.Lng + ((rand.NextDouble() * 2.0) - 1.0) * (LonError / 2.0));

                // While stopped, the reported speed is a random value from 0 to below 1 mph.
                if (IsVehicleCurrentlyStopped())
                {
                    body.SpeedMph = (float)rand.NextDouble();
                }
                else
                {
                    // Example: speed 40 with variance 5 reports between 35 and 45 mph.
                    body.SpeedMph = speedMph + (((float)rand.NextDouble() * 2.0f) - 1.0f) * speedVariance;
                }

                body.ResultCode = LRRPReportResultCode.Success;
            }
            else
            {
                body.DateTime = DateTime.UtcNow;
                body.Lat = (float)(0);
                body.Long = (float)(0);
                body.SpeedMph = (float)(-1);
                body.ResultCode = LRRPReportResultCode.QueryInfoNotAttainable;
            }

            return body;
        }

        /// <summary>
        /// Integrates measured time into representation of current time.
        /// Time accumulator allows the list of points to continually repeat when the path is exhauseted
        /// without having to monitor the position of the vehicle.  
        /// </summary>
        /// <returns></returns>
        private DateTime GetTimeAccumulator()
        {
            // The clock advances by the wall time since the previous call only if the vehicle is
            // moving at this call; time spent stopped, and any gap that ends in a stopped window,
            // is dropped, so the vehicle holds its position.
            if (!IsVehicleCurrentlyStopped() && DateTime.UtcNow > lastPositionTime)
            {
                currentPositionTime += DateTime.UtcNow - lastPositionTime;
            }
            lastPositionTime = DateTime.UtcNow;
            return currentPositionTime;
        }

        /// <summary>
        /// Should allow vehicle to stop at periodic brief intervals defined by user. Used as
        /// a fudge factor to ease timer accuracy issues not resolved by looking at the system
        /// clock.  
        /// </summary>
        /// <returns></returns>
        private bool IsVehicleCurrentlyStopped()
        {
            if (startStopInterval == TimeSpan.Zero)
            {
                return false;
            }
            else
            {
                // Windows are counted from tick 0 of UTC time: even-numbered windows are moving
                // and odd-numbered ones stopped, so a vehicle with a stop interval is stopped half
                // the time.
                long ticks = DateTime.UtcNow.Ticks / startStopInterval.Ticks;
                return ticks % 2 == 1;
            }
        }


        /// <summary>
        /// Example: with a segment running from Time 60 s to 120 s and a modulo time of 90 s, amt
        /// is 0.5 and the result is the segment's midpoint.
        /// </summary>
        private LatLng GetLatLngFromTime(DateTime dt)
        {
            // Modulo route so we can repeat
            TimeSpan timeModulo = TimeSpan.FromTicks(dt.Ticks % routeTotalTime.Ticks);

            
            // Interpolate lat/lng from computed time
            LatLng left = null;
            LatLng right = null;
            // At a shared boundary time the earlier segment matches first.
            for (int i = 1; i < pts.Count; i++)
            {
                if (timeModulo >= pts[i - 1].Time && timeModulo <= pts[i].Time)
                {
                    left = pts[i - 1];
                    right = pts[i];
                    break;
                }
            }

            if (left != null && right != null)
            {
                double amt = (timeModulo.TotalSeconds - left.Time.TotalSeconds) / (right.Time.TotalSeconds - left.Time.TotalSeconds);

                return new LatLng()
                {
                    Lat = left.Lat + (right.Lat - left.Lat) * amt,
                    Lng = left.Lng + (right.Lng - left.Lng) * amt,
                    Time = timeModulo
                };
            }

            return null;
        }

        /// <summary>
        /// Sums every leg, including the leg from the last point back to the first.
        /// </summary>
        private double GetRouteTotalMiles()
        {
            double totalMiles = 0;
            for (int i = 0; i < pts.Count; i++)
            {
                LatLng a = pts[i];
                LatLng b = pts[(i + 1) % pts.Count];
                totalMiles += distance(a.Lat, a.Lng, b.Lat, b.Lng);
            }
            return totalMiles;
        }

        private TimeSpan GetRouteTotalTravelTime()
        {
            // Miles divided by mph gives the route time in hours.
            double totalMs = GetRouteTotalMiles() / speedMph;
            return TimeSpan.FromHours(totalMs);
        }

        /// <summary>
        /// Spherical law of cosines on degree inputs. When rounding pushes the cosine past 1, for
        /// example for identical points, Acos returns NaN and the method returns 0. Callers divide
        /// the result by mph to get hours, so it is used as miles.
        /// </summary>
        private double distance(double lat1, double lon1, double lat2, double lon2)
        {
            double theta = lon1 - lon2;
            double dist = Math.Sin(deg2rad(lat1)) * Math.Sin(deg2rad(lat2)) + Math.Cos(deg2rad(lat1)) * Math.Cos(deg2rad(lat2)) * Math.Cos(deg2rad(theta));
            dist = Math.Acos(dist);
            dist = rad2deg(dist);
            dist = dist * 60 * 1.1515;
            return !Double.IsNaN(dist) ? dist : 0.0;
        }

        private double deg2rad(double deg)
        {
            return (deg * Math.PI / 180.0);
        }

        private double rad2deg(double rad)
        {
            return (rad / Math.PI * 180.0);
        }

        double MetersPerSecondFromMilesPerHour(double mph)
        {
            return (double)mph * 0.44704;
        }

    }
}
