/*
 * Transport contract that sends OutObj values and raises OnReceived with InObj values.
 */
namespace BradeTra
{
	public interface INetworkAdapter<OutObj, InObj>
	{
		event Received<InObj> OnReceived;
		void Send(OutObj t);
		void Open();
		void Close();
	}
}
