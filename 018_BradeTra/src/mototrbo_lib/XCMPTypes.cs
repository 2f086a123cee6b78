/*
 * Callbacks for XCMP broadcasts and for radio connect or disconnect, plus radio operation modes
 * and XCMP message-type bytes.
 */
namespace mototrbo_lib
{
	public delegate void DelBroadcast(object sender, XNLPacket_XCMP p);

	public delegate void OnRadioConnectDel();

	public delegate void OnRadioDisconnectDel();

	public enum RadioOperationMode
	{
		Normal = 0,
		LTR = 1,
		ConnectPlus = 2,
	}

	public enum XCMP_MESSAGE_TYPE : byte
	{
		XCMP_REQUEST_MESSAGE = 0,
		XCMP_REPLY_MESSAGE = 8,
		XCMP_BROADCAST_MESSAGE = 11,
	}
}
