/*
 * Implements IDongle over a KEYLOK key: each operation resets the device, checks that it is
 * present, authorizes access and then reads or writes 16-bit registers. Every call holds a lock on
 * the instance, so the reset-authorize-access sequence of one call cannot interleave with another
 * call on the same object.
 */
using KEYLOKII;
using TurboVUi;

namespace SelvoRix
{
    public class KeyLok3Dongle : IDongle
    {
        public uint? ReadSerialNumber()
        {
            uint? serialNumber = null;

            lock (this)
            {
                keylok.Reset();
                bool isPresent = keylok.IsPresent();
                if (isPresent)
                {
                    keylok.AuthorizeRead();
                    // Read access is authorized before the serial is read; an absent key leaves
                    // the result null.
                    serialNumber = (uint)keylok.ReadSerialNo();
                }
            }

            return serialNumber;
        }

        public void WriteRange(int register, ushort[] data)
        {
            lock (this)
            {
                keylok.Reset();
                bool isPresent = keylok.IsPresent();
                if (isPresent)
                {
                    keylok.AuthorizeRead();
                    // Writing needs both read and write authorization, in this order; an absent
                    // key makes the call do nothing, silently.
                    keylok.AuthorizeWrite();

                    for (int i = 0; i < data.Length; i++)
                    {
                        // Values go to consecutive registers starting at register, e.g. register 0
                        // with three values writes registers 0, 1 and 2.
                        keylok.WriteRegister(register + i, data[i]);
                    }
                }
            }
        }

        public void Write(int register, ushort data)
        {
            lock (this)
            {
                keylok.Reset();
                bool isPresent = keylok.IsPresent();
                if (isPresent)
                {
                    keylok.AuthorizeRead();
                    keylok.AuthorizeWrite();
                    keylok.WriteRegister(register, data);
                }
            }
        }

        public ushort? Read(int register)
        {
            lock (this)
            {
                keylok.Reset();
                bool isPresent = keylok.IsPresent();
                if (isPresent)
                {
                    keylok.AuthorizeRead();
                    ushort value = keylok.ReadRegister(register);
                    return value;
                }
            }

            return null;
        }

        public ushort[] ReadRange(int register, int length)
        {
            lock (this)
            {
                keylok.Reset();
                // Returns null rather than the zero-filled array when the key is absent, so
                // callers can tell no key apart from zeros.
                ushort[] data = new ushort[length];
                bool isPresent = keylok.IsPresent();
                if (isPresent)
                {
                    keylok.AuthorizeRead();

                    for (int i = 0; i < length; i++)
                    {
                        ushort value = keylok.ReadRegister(register + i);
                        data[i] = value;
                    }

                    return data;
                }
            }

            return null;
        }
    }
}
