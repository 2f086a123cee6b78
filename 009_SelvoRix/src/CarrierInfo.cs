/*
 * Attribute holding an SMS gateway and a friendly name, both set once by the constructor and
 * read-only after.
 */
using System;

namespace SelvoRix
{
    public class CarrierInfo : Attribute
    {
        public string SMSGateway { get; private set; }
        public string FriendlyName {get; private set;}
        public CarrierInfo(string smsGateway, string friendlyName)
        {
            SMSGateway = smsGateway;
            FriendlyName = friendlyName;
        }
    }
}
