/*
 * Contract for a start/stop service that sends packets and raises location updates.
 */
namespace BradeTra
{
    public interface ISpriteService
    {
		event ReceivedSpriteUpdate  OnReceivedSpriteUpdate;
		void Start();
		void Stop();
		void Send(SpriteSendPacket obj);
    }
    
    public delegate void ReceivedSpriteUpdate(ILocationReport update);
}
