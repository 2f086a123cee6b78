/*
 * Holds the message type ID used for immediate response payloads.
 */
namespace BradeTra.Payload
{
    public class ImmediateResponse
    {
        public byte MESSAGE_TYPE_ID = 0x02;
    }
}
