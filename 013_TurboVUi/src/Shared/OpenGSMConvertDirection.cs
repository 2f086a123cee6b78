/*
 * Chooses whether a conversion encodes or decodes.
 */
namespace Shared
{
    public enum OpenGSMConvertDirection
    {
        Encode,
        Decode
    }
}
