/*
 * Implements IDongle over the Ultrapro object from SNTLLib, connecting lazily the first time the
 * serial number is read. Only serial number reading talks to the device; Read and ReadRange return
 * null and Write does nothing, so a TurboVUiDongle wrapping this class reads no date.
 */
using System;
using SNTLLib;
using TurboVUi;

namespace SelvoRix
{
    public class UltraproDongle : IDongle
    {
        private const ushort DEVELOPER_ID = 51331; //0xC883
        private const ushort WRITE_PASS = 35527; //0x8AC7
        //Write this number to make the key write only once.
        private const ushort OVERWRITE_WORD1 = 65315; //0xFF23
        private const ushort OVERWRITE_WORD2 = 1261; //0x04ED
        private const int START_WRITE_ADDR = 589846;
        private const ushort DESIGN_ID = 15767; //0x3D97
        private const int SERIAL_NUMBER_ADDR = 589840; //0x90010

        /// <summary>
        /// isConnected is true only after initialization and license acquisition both succeed.
        /// </summary>
        Ultrapro ultrapro = null;
        bool isConnected = false;

        public UltraproDongle()
        {
            isConnected = false;
        }

        private void CloseHardwareKey()
        {
            if (ultrapro != null)
            {
                ultrapro.Dispose();
            }
            ultrapro = null;
            isConnected = false;
            return;
        }

        private void ConnectToHardware()
        {
            //Close the hardware key first if it is already open
            if (isConnected)
            {
                // An open handle is disposed before a new one is created, so reconnecting does not
                // leave two sessions open.
                CloseHardwareKey();
            }

            ultrapro = new Ultrapro();
            ushort i = ultrapro.SFNTsntlInitialize();
            ushort j = ultrapro.SFNTsntlSetContactServer("SP_DRIVER_MODE");
            ushort k = ultrapro.SFNTsntlGetLicense(DEVELOPER_ID, DESIGN_ID, 0);

            // Only a zero status from both initialize and get-license counts as connected; any
            // other code leaves isConnected false, so the next ReadSerialNumber tries to connect
            // again.
            if ((i == 0) && (k == 0))
            {
                isConnected = true;
            }
            else
            {
                isConnected = false;
            }
        }

        //This method should only be called by hardware key manager class
        public uint? ReadSerialNumber()
        {
            if (!isConnected)
            {
                ConnectToHardware();
            }

            if (isConnected)
            {
                UInt32 unsigned32;
                ushort i = ultrapro.SFNTsntlReadValue(SERIAL_NUMBER_ADDR, out unsigned32);
                // A nonzero read status returns null, which the poller treats as no valid key.
                if (i == 0)
                {
                    return unsigned32;
                }
            }

            return null;
        }

        private int getShiftedRegister(int register)
        {
            return START_WRITE_ADDR + register;
        }

        public void Write(int register, ushort data)
        {
        }

        public void WriteRange(int register, ushort[] data)
        {
            for (int i = 0; i < data.Length; i++)
            {
                // Each element goes to register + i through Write.
                this.Write(register + i, data[i]);
            }
        }

        public ushort? Read(int register)
        {
            return null;
        }

        public ushort[] ReadRange(int register, int length)
        {
            return null;
        }
    }
}
