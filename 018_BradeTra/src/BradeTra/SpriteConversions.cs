/*
 * Converts latitude and longitude between degrees and unsigned 32-bit encodings: latitude keeps
 * its magnitude in the low 31 bits with the top bit as a sign, while longitude spreads 0 to 360
 * degrees over the unsigned range.
 */
namespace BradeTra
{
    public static class SpriteConversions
    {
        private const uint HALFWAY_POINT = 0x80000000;

        private const double LAT_SCALE_FACTOR = 23860929.422222223;
        private const double LON_SCALE_FACTOR = 11930464.711111112;

        public static double Lat_Spr_2_Dbl(uint spr)
        {
            // Exactly 90 degrees needs its own code because 90 * LAT_SCALE_FACTOR computes to
            // 0x80000000, which the negative branch would read back as zero.
            if (spr == 0x7fffffff)
            {
                return 90;
            }
            else if (spr < HALFWAY_POINT)
            {
                return (double)spr / LAT_SCALE_FACTOR;
            }
            else
            {
                spr -= HALFWAY_POINT;
                return -((double)spr) / LAT_SCALE_FACTOR;
            }
        }

        public static uint Lat_Dbl_2_Spr(double dbl)
        {

            dbl %= 180;

            // Folds values past 90 into the negative range, so 100 becomes -80.
            if (dbl > 90)
                dbl -= 180;

            if (dbl == 90)
            {
                return 0x7fffffff;
            }
            else if (dbl >= 0)
            {
                return (uint)(dbl * LAT_SCALE_FACTOR);
            }
            else
            {
                return (uint)(-dbl * LAT_SCALE_FACTOR) + HALFWAY_POINT;
            }
        }

        public static double Lon_Spr_2_Dbl(uint spr)
        {
            double result = ((double)spr) / LON_SCALE_FACTOR;

            // Values above 180 come back negative, so roughly 0xC0000000 gives about 270 and then
            // -90.
            if (result > 180)
                result -= 360;

            return result;
        }

        public static uint Lon_Dbl_2_Spr(double dbl)
        {
            dbl %= 360;

            // Wraps negative input into 0 to 360, so -90 becomes 270 and encodes to roughly
            // 0xC0000000.
            if (dbl < 0)
                dbl += 360;

            return (uint)(dbl * LON_SCALE_FACTOR);
        }
    }
}
