using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SelvoRix
{
    public interface IDongle
    {
        uint? ReadSerialNumber();

        void WriteRange(int register, ushort[] data);

        void Write(int register, ushort data);

        ushort? Read(int register);

        ushort[] ReadRange(int register, int length);
    }

    /// <summary>
    /// Adds a UTC last-use date, stored across four 16-bit registers starting at register 0, to any
    /// IDongle.
    /// </summary>
    public class TurboVUiDongle
    {
        const int DateRegister = 0;

        private readonly IDongle dongle;

        public TurboVUiDongle(IDongle dongle)
        {
            this.dongle = dongle;
        }

        /// <summary>
        /// The serial number is read before the date is updated, so the returned value does not
        /// depend on the write. The date only moves forward; a stored value later than now is left
        /// alone.
        /// </summary>
        public uint? ReadSerialNumber(bool shouldUpdateDate)
        {
            uint? serNo = this.dongle.ReadSerialNumber();

            if (shouldUpdateDate)
            {
                DateTime utc = DateTime.UtcNow;
                DateTime? lastAccessed = this.ReadDate();

                if ((!lastAccessed.HasValue) || (utc > lastAccessed.Value))
                {
                    //As long as we can read the dongle, we shouldn't have to record that the
                    //person only ran it to log the date (on purpose).  This should catch
                    //almost all hacking attempts since we need to attempt to read it every time
                    //we do something (like send a message or print out an email)
                    this.WriteDate(utc);
                }
            }

            return serNo;
        }

        /// <summary>
        /// Only UTC values are accepted, so ticks read back with Kind Utc mean the same instant.
        /// </summary>
        public void WriteDate(DateTime utc)
        {
            if (utc.Kind != DateTimeKind.Utc)
                throw new ArgumentException("DateTime must be in UTC.");

            this.writeLong(DateRegister, utc.Ticks);
        }

        public DateTime? ReadDate()
        {
            long? ticks = this.readLong(DateRegister);
            if (ticks.HasValue)
            {
                try
                {
                    // Stored ticks outside the DateTime range make the constructor throw, and that
                    // is reported as null.
                    return new DateTime(ticks.Value, DateTimeKind.Utc);
                }
                catch { }
            }

            return null;
        }

        /// <summary>
        /// The 8 bytes of the long are split into four words in platform byte order, so on
        /// little-endian hardware word 0 holds the low 16 bits. The range is always written at
        /// DateRegister, whatever startRegister is.
        /// </summary>
        private void writeLong(int startRegister, long value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            ushort[] data = new ushort[4];
            for (int i = 0; i < bytes.Length; i += 2)
            {
                ushort num = BitConverter.ToUInt16(bytes, i);
                int index = i / sizeof(ushort);
                data[index] = num;
            }
            dongle.WriteRange(DateRegister, data);
        }

        /// <summary>
        /// Rebuilds the long by joining the four words in register order, the reverse of writeLong.
        /// A null range, meaning no key, gives null.
        /// </summary>
        private long? readLong(int startRegister)
        {
            List<byte> bytes = new List<byte>();
            ushort[] data = dongle.ReadRange(DateRegister, 4);
            if (data == null)
                return null;

            foreach (ushort s in data)
            {
                bytes.AddRange(BitConverter.GetBytes(s));
            }

            byte[] resultBytes = bytes.ToArray();

            return BitConverter.ToInt64(resultBytes, 0);
        }
    }
}
