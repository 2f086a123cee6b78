/*
 * Describes who can be notified: named groups of email or mobile contacts, plus the SMTP client
 * settings used to send to them. The constructor creates both members, so neither starts out null.
 * SettingsContact turns its fields into a single delivery address based on its contact type.
 */
using System;
using System.Collections.Generic;

namespace SelvoRix
{
    [Serializable]
    public class ContactSettings
    {
        public SMTPClientSettings smtpClientSettings;

        public List<ContactGroup> contactGroups;

        public ContactSettings()
        {
            contactGroups = new List<ContactGroup>();
            smtpClientSettings = new SMTPClientSettings();
        }
    }

    [Serializable]
    public class ContactGroup
    {
        public int contactGroupUID;

        public string groupName;
        public List<SettingsContact> contacts;

        /// <summary>
        /// The parameterless constructor sets uid -1 and an empty name, and still creates the
        /// contacts list so it is never null.
        /// </summary>
        public ContactGroup() : this(-1, "")
        {

        }

        public ContactGroup(int uid, string groupName)
        {
            this.groupName = groupName;
            this.contactGroupUID = uid;
            this.contacts = new List<SettingsContact>();
        }

        public override string ToString()
        {
 	         return groupName;
        }
    }

    [Serializable]
    public class SettingsContact
    {
        public ContactType contactType;

        public string emailAddress;
        public string phoneNumber;
        public string customSMS;
        public MobileCarrier carrier;

        public SettingsContact()
        {
            // New contacts default to Email with empty strings and an Unknown carrier.
            contactType = ContactType.Email;
            emailAddress = "";
            phoneNumber = "";
            customSMS = "";
            carrier = MobileCarrier.Unknown;
        }

        public string GetContactAddress()
        {
            // Email returns the stored address. Mobile with an Unknown carrier joins phoneNumber
            // and customSMS around an @, so phone 5551234 with customSMS gw gives 5551234@gw. A
            // known carrier hands off to MobileContactCreator. Any other contact type throws
            // ArgumentException.
            switch(contactType)
            {
                case ContactType.Email:
                    return emailAddress;
                case ContactType.Mobile:
                    if (carrier == MobileCarrier.Unknown)
                        return phoneNumber + "@" + customSMS;
                    else
                        return MobileContactCreator.CreateContactFrom(phoneNumber, carrier).ContactAddress;

                default:
                    throw new System.ArgumentException("Unhandled contact type.");
            }
        }

    }
}
