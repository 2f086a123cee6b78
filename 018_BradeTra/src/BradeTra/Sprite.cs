/*
 * Delegate types for received objects, per-radio location reports and parsed SpritePacket values.
 */
using System;

namespace BradeTra
{
	#region Delegate declarations

	public delegate void Received<T>(Object sender, T received);

    public delegate void ReceivedLocationReportFromRadio(
            uint radioID,
            ILocationReport locReport);

	public delegate void SpritePacketReceived(Payload.SpritePacket packet);

    #endregion
}
