/*
 * Turns ACM result codes into exceptions. ThrowIfError returns on 0 and otherwise throws with a
 * message naming the function, the code's symbolic name and its number.
 */
using System;

namespace AudioCodecManager
{
    /// <summary>
    /// Thrown when an ACM function returns a nonzero MMRESULT.
    /// </summary>
    public class ACMErrorException : Exception
    {
        public ACMErrorException(string function, int mmresult)
            : base(string.Format("{0} failed: {1} ({2})", function, GetErrorName(mmresult), mmresult))
        {
        }

        public static void ThrowIfError(string function, int mmresult)
        {
            if (mmresult != 0)
                throw new ACMErrorException(function, mmresult);
        }

        private static string GetErrorName(int mmresult)
        {
            // Codes 1 to 11 map to general MMSYSERR_ names and 512 to 515 to ACM names; any other
            // code shows as MMRESULT, so code 3 from acmStreamOpen gives "acmStreamOpen failed:
            // MMRESULT (3)".
            switch (mmresult)
            {
                case 1: return "MMSYSERR_ERROR";
                case 5: return "MMSYSERR_INVALHANDLE";
                case 7: return "MMSYSERR_NOMEM";
                case 8: return "MMSYSERR_NOTSUPPORTED";
                case 10: return "MMSYSERR_INVALFLAG";
                case 11: return "MMSYSERR_INVALPARAM";
                case 512: return "ACMERR_NOTPOSSIBLE";
                case 513: return "ACMERR_BUSY";
                case 514: return "ACMERR_UNPREPARED";
                case 515: return "ACMERR_CANCELED";
                default: return "MMRESULT";
            }
        }
    }
}
