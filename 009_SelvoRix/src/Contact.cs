using System;

namespace SelvoRix
{
    /// <summary>
    /// Contains information about a contact that can be
    /// sent SMS messages to.
    /// </summary>
    public class Contact
    {
        /// <summary>
        /// The Contact's contact address.
        /// </summary>
        private string contactAddress;

        /// <summary>
        /// Returns the Contact's SMS contact address.
        /// </summary>
        public string ContactAddress
        {
            // The address can only be set through the constructors, so it is never null after
            // construction.
            get{return contactAddress;}
            private set{contactAddress = value;}
        }

        /// <summary>
        /// Create's a default Contact with an empty address.
        /// </summary>
        public Contact() : this("")
        {
        }

        /// <summary>
        /// Creates a new Contact with the given contact address.
        /// </summary>
        /// <param name="address">The contact name address.</param>
        public Contact(string address)
        {
            if (address == null) throw new ArgumentNullException("Address cannot be null");
            ContactAddress = address;
        }

        /// <summary>
        /// Returns the address so the contact can be shown directly in lists and used as text.
        /// </summary>
        public override string ToString()
        {
            return ContactAddress;
        }
    }
}
