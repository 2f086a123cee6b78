/*
 * Parses a call-control reply into result, function and call state, read from three consecutive
 * bytes starting at the base's offset; the parameterless constructor leaves result at FAILURE.
 */
namespace mototrbo_lib.XCMP
{
    public class XCMP_CallControlRep : XNLPacket_XCMP
    {
        //offset 14
        public XCMP_CALLCTRL_FUNC func;
        //offset 15
        public XCMP_CALLCTRL_CALLSTATE state;
        
        public XCMP_RESULT result = XCMP_RESULT.FAILURE;
        
        public XCMP_CallControlRep()
        {
        }

        public XCMP_CallControlRep(byte[] s)
            : base(s)
        {
            result = (XCMP_RESULT)ByteHelper.ReadByte(s, offset);
            func = (XCMP_CALLCTRL_FUNC)ByteHelper.ReadByte(s, offset + 1);
            state = (XCMP_CALLCTRL_CALLSTATE)ByteHelper.ReadByte(s, offset + 2);
        }
        public override byte[] GetBytes()
        {
            return null;
        }
    }
}
