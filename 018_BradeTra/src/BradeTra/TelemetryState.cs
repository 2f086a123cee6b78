/*
 * Wraps a 16-bit telemetry word in which a set bit i means the SpriteTelemetryEnum member with
 * integer value i is active. Single flags are tested by shifting 1 left by the enum value, and
 * GetState lists every set bit in ascending order; e.g. 0x0005 gives values 0 and 2.
 */
using System;
using System.Collections.Generic;

namespace BradeTra {

    public class TelemetryState {

        private readonly ushort telemetryData;
       
        public bool GetTelemetryState(SpriteTelemetryEnum spriteTele) {
            int index = (int)spriteTele;
            return (telemetryData & (0x1 << index)) != 0x0000;
        }

        public TelemetryState(ushort telemetryData) {
            this.telemetryData = telemetryData;            
        }

        public SpriteTelemetryEnum[] GetState() {
            return GetSpriteTelemetryFrom(telemetryData);
        }

        public override string ToString() {
            var binaryString = Convert.ToString(telemetryData, 2);
            // Convert.ToString drops leading zeros, so padding to 16 makes 5 print as
            // 0000000000000101.
            binaryString = binaryString.PadLeft(16).Replace(' ', '0');
            return "[" + typeof(TelemetryState).Name + " : " + binaryString + "]";
        }

        public static SpriteTelemetryEnum[] GetSpriteTelemetryFrom(ushort value) {
            var list = new List<SpriteTelemetryEnum>();
            for(int i=0; i<16; i++) {
                int x = value & (0x0001 << i);
                if (x != 0) 
                    list.Add((SpriteTelemetryEnum)i);
            }
            return list.ToArray();
        }

    }
}
