/*
 * Parameter pair carrying a boolean value; ParameterPair.Parse creates it for primary ID 11.
 */
namespace BradeTra.Payload
{
    public class ParamPairBool : ParameterPair
    {
        public ParamPairBool(ParamID id, bool value) :base(id)
        {
            Value = value;
        }

        public bool Value { get; set; }
    }
}
