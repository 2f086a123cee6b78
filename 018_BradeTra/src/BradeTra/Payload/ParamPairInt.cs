/*
 * Parameter pair carrying an unsigned integer; ParameterPair.Parse creates it for primaries 1, 2,
 * 3 and 31.
 */
namespace BradeTra.Payload
{
    public class ParamPairInt : ParameterPair
    {
        public ParamPairInt(ParamID id, uint value) : base(id)
        {
            Value = value;
        }

        public uint Value { get; set; }
    }
}
