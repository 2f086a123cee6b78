using System;
using System.Collections.Generic;

namespace BradeTra
{
    /// <summary>
    /// Writers for the SpriteParse formats. Each writes at ix_p, advances it past what it wrote,
    /// and returns false without writing when max_len would be passed.
    /// </summary>
    public static class SpriteFormat
    {
        /// <summary>
        /// Seven bits per byte, most significant group first, top bit set on every byte but the
        /// last: 128 is written 0x81 0x00.
        /// </summary>
        public static bool uintvar( ref UInt32 x_p, byte[] buf, uint max_len, ref uint ix_p )
        {
            uint count = 1;
            for ( UInt32 rest = x_p >> 7; rest != 0; rest >>= 7 )
                count++;
            if ( ix_p + count > max_len )
                return false;
            for ( uint i = 0; i < count; i++ )
            {
                byte c = ( byte )( ( x_p >> ( int )( 7 * ( count - 1 - i ) ) ) & 0x7F );
                buf[ix_p + i] = i < count - 1 ? ( byte )( c | 0x80 ) : c;
            }
            ix_p += count;
            return true;
        }

        /// <summary>
        /// The 40-bit time of day SpriteParse.datetime reads: year 14 bits, month 4, day 5,
        /// hour 5, minute 6, second 6, most significant first.
        /// </summary>
        public static bool datetime( ref DateTime x_p, byte[] buf, uint max_len, ref uint ix_p )
        {
            if ( ix_p + 5 > max_len )
                return false;
            UInt64 b = ( UInt64 )( uint )x_p.Year << 26 | ( UInt64 )( uint )x_p.Month << 22 | ( UInt64 )( uint )x_p.Day << 17
                | ( UInt64 )( uint )x_p.Hour << 12 | ( UInt64 )( uint )x_p.Minute << 6 | ( UInt64 )( uint )x_p.Second;
            for ( int i = 0; i < 5; i++ )
                buf[ix_p + i] = ( byte )( b >> ( 8 * ( 4 - i ) ) );
            ix_p += 5;
            return true;
        }
    }

    /// <summary>
    /// One radio's queue of packets waiting to be sent, and the hand-over of the location reports
    /// that arrive from it.
    /// </summary>
    public class ClientState<T>
    {
        private readonly Queue<T> sendQueue = new Queue<T>();

        public event ReceivedLocationReportFromRadio OnReceivedLocationReport;

        public uint RadioID { get; private set; }

        public ClientState( uint radioId )
        {
            RadioID = radioId;
        }

        public void Add( T packet )
        {
            lock ( sendQueue )
            {
                sendQueue.Enqueue( packet );
            }
        }

        /// <summary>
        /// Takes the next queued packet, or default(T) when none waits.
        /// </summary>
        public T First()
        {
            lock ( sendQueue )
            {
                return sendQueue.Count > 0 ? sendQueue.Dequeue() : default( T );
            }
        }

        public void ReceivedReports( Payload.ILocationReportProvider reportProvider )
        {
            foreach ( ILocationReport report in reportProvider.LocationReports )
            {
                if ( OnReceivedLocationReport != null )
                    OnReceivedLocationReport( RadioID, report );
            }
        }
    }
}
