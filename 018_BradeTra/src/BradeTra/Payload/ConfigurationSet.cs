/*
 * Serializes the outbound configuration-set packet, tagged 0x08, into a single flag byte; parsing
 * is not supported and unserialize always throws NotSupportedException.
 */
using System;
using mototrbo_lib;

namespace BradeTra.Payload
{
    [ProtocolPacket(0x08)]
    public class ConfigurationSet : IParser, ISerializer
    {
        public bool CommitConfigToMemory { get; set; }

        public bool RevertParams { get; set; }

        public object unserialize(byte[] bytes, uint offset, uint length)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The registered instance serializes every ConfigurationSet, so the flags are read from
        /// the cast argument.
        /// </summary>
        public byte[] serialize(object obj)
        {
            ConfigurationSet set = (ConfigurationSet)obj;
            int bool_value = 0;

            // Bit 0 carries CommitConfigToMemory and bit 1 RevertParams. Both set gives 0x03, only
            // RevertParams gives 0x02, and neither gives 0x00.
            bool_value = set.CommitConfigToMemory ? (bool_value | 1) : bool_value;
            bool_value = set.RevertParams ? (bool_value | (1 << 1)) : bool_value;
                     
            byte payloadByte = (byte)bool_value;
            
            return new byte[] { payloadByte };
        }
    }
}
