/*
 * Carries one user availability report: when, who, its status, the reporting gateway and a refresh
 * time.
 */
using System;
using CustomSerializer;
using MototrboProtocols;

namespace TurboVUi
{ 
	public class ARSDataMsg
	{
		public DateTime DateTime;
		public User User;
        public USER_AVAILABILITY_STATUS Status;
        public string GatewayIPAddress = "";
        public string GatewayName = "";
        public int RefreshTime = 0;
	}
}
