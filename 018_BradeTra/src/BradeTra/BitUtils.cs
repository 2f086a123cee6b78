namespace BradeTra
{
    public static class BitUtils
    {
        /// <summary>
        /// bit counts from 0 at the least significant bit. Example: SetBit(2, 0x01, true) gives
        /// 0x05.
        /// </summary>
        public static byte SetBit(int bit, byte num, bool bitValue)
        {
            if (bitValue)
                num = (byte)(num | (1 << bit));
            else
                num = (byte)(num & ~(1 << bit));

            return num;
        }

        /// <summary>
        /// Gets the bit value from an array.
        /// </summary>
        /// <param name="bitNumber">bit in array to return (0-indexed)</param>
        /// <param name="value">array (typically a byte)</param>
        public static bool GetBit(int bitNumber, byte value)
        {
            // Any bitNumber of 8 or more always returns false for a byte.
            int fac = 1 << bitNumber;
            return ((value & fac) == fac);
        }
    }
}
