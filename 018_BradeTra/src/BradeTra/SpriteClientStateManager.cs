/*
 * Keeps one ClientState per radio ID, derived from the sender's IP address, to buffer outgoing
 * packets and receive location reports. Incoming report batches go to the matching ClientState,
 * whose location events are filtered by RequireValidEventTime and raised again here. NextPacket
 * drains the immediate queue first, then takes packets from the clients in round-robin order so
 * each client gets a turn.
 */
using System;
using System.Collections.Generic;
using System.Net;
using MototrboProtocols;

namespace BradeTra
{
    public class SpriteClientStateManager <T>
    {
        public event ReceivedLocationReportFromRadio OnReceivedLocationReport;
        
        private readonly List<ClientState<T>> clients;
        private readonly Queue<T> immediateSendQueue;
        /// <summary>
        /// Index of the next client NextPacket tries; it wraps to 0 past the end of clients.
        /// </summary>
        private int roundRobinClientIndex;
        private bool requireValidEventTime;
        
        public SpriteClientStateManager()
        {
            clients = new List<ClientState<T>>();
            immediateSendQueue = new Queue<T>();
            roundRobinClientIndex = 0;
            RequireValidEventTime = false;
        }

        public void ReceivedReportFrom(IPAddress address, Payload.ILocationReportProvider reportProvider)
        {
            ClientState<T> client = CreateOrGetClientState(address);
            if (client != null)
            {
                client.ReceivedReports(reportProvider);
            }
        }

        /// <summary>
        /// Matches by radio ID, so different addresses that map to the same ID share one
        /// ClientState.
        /// </summary>
        private ClientState<T> GetClientState(IPAddress address)
        {
            lock(clients)
            {
                uint radioid = MototrboNetworkConfig.GetRadioIdFromAddress(address);
    
                foreach (ClientState<T> c in clients)
                {
                    if (c.RadioID == radioid) 
                    {
                        return c;
                    }
                }
            }
            
            return null;
        }

        private ClientState<T> CreateOrGetClientState(IPAddress address)
        {
            ClientState<T> state = null;   
            // The lookup and the add run under one lock, so two threads cannot both create a state
            // for the same radio. GetClientState can take the same lock again because C# monitors
            // are reentrant for the thread that holds them.
            lock(clients)
            {
                state = GetClientState(address);
                if (state == null)
                {
                    uint radioid = MototrboNetworkConfig.GetRadioIdFromAddress(address);
                    state = new ClientState<T>(radioid);
                    clients.Add(state);
                    // Each new state is subscribed once, when it is created, so every report it
                    // raises passes through the filter below.
                    state.OnReceivedLocationReport += 
                        new ReceivedLocationReportFromRadio(client_OnReceivedLocationReport);
                }                
            }
            return state;
        }

        public void QueueToSend(IPAddress address, T packet)
        { 
            if (address == null)
                throw new ArgumentNullException("Address cannot be null");
                
            if (packet == null)
                throw new ArgumentNullException("Cannot send null packet");
                    
            ClientState<T> client = CreateOrGetClientState(address);
            lock(client)
            {
                client.Add(packet);
            }
        }
        
        public void QueueToSendImmediately(T packet)
        {
            if (packet == null)
            {
                throw new ArgumentNullException("Cannot send null packet");
            }
            
            // This enqueue takes the same lock on the queue that NextPacket dequeues under.
            lock(immediateSendQueue)
            {
                immediateSendQueue.Enqueue(packet);
            }
        }
        
        public bool RequireValidEventTime
        {
            get { return requireValidEventTime; }
            set { requireValidEventTime = value; }
        }
        
        void client_OnReceivedLocationReport (uint radioid, ILocationReport locReport)
        {
            // Forwards only when a subscriber exists and either the report has an EventTime or
            // none is required; with RequireValidEventTime true, a report whose EventTime is null
            // is dropped.
            if (OnReceivedLocationReport != null
                && (locReport.EventTime.HasValue || !RequireValidEventTime))
            {
                OnReceivedLocationReport (radioid, locReport);
            }
        }
        
        public T NextPacket()
        {
            // Immediate packets go out before any client queue, whatever the round-robin position.
            lock(immediateSendQueue)
            {
                if (immediateSendQueue.Count > 0)
                {
                    return immediateSendQueue.Dequeue();
                }
            }
            
            lock(clients)
            { 
                if (clients.Count > 0)
                {   
                    ClientState<T> client = null;
                    int firstIdx = roundRobinClientIndex;
                    T packet = default(T);
                    
                    // Visits each client at most once per call. With 3 clients and the index at 1,
                    // it tries clients 1, 2 and 0, stopping when the index returns to 1 or a
                    // packet is found; the index is left just past the last client visited.
                    do
                    {
                        client = clients[roundRobinClientIndex];
                        
                        roundRobinClientIndex++;
                        if (roundRobinClientIndex >= clients.Count) roundRobinClientIndex = 0;
                        
                        packet = client.First();                          
                            
                    } while (roundRobinClientIndex != firstIdx && packet == null);
                    
                    if (packet != null) return packet;
                }
            }
            // default(T) means no packet was waiting anywhere.
            return default(T);
        }       
        
    }
}
