using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SelvoRix
{
    /// <summary>
    /// Creates a Contact from a phone number and cellular service provider.
    /// </summary>
    public class MobileContactCreator
    {
        /// <summary>
        /// Creates a new Contact from the given phone number and MobileCarrier.
        /// </summary>
        /// <param name="number">The phone number to use.</param>
        /// <param name="carrier">The cell carrier to use.</param>
        /// <returns>A new Contact with the given information.</returns>
        /// <exception cref="ArgumentNullException">
        /// Thrown when number is null, or when the MobileCarrier has no CarrierInfo
        /// attribute associated. The latter is a case of improper use of the class.
        /// </exception>
        public static Contact CreateContactFrom(string number, MobileCarrier carrier)
        {
            // Unknown carriers keep the raw number as the address; every other carrier needs a
            // CarrierInfo attribute or GetCarrierInfoFor throws.
            if (carrier == MobileCarrier.Unknown)
            {
                return new Contact(number);
            }
            else
            {
                CarrierInfo info = GetCarrierInfoFor(carrier);
                return new Contact(number + "@" + info.SMSGateway);
            }
        }

        /// <summary>
        /// Returns the MobileCarrier for the given friendly name.
        /// </summary>
        /// <param name="friendlyName">The friendly name for the carrier.</param>
        /// <returns>MobileCarrier associated with the given parameter.</returns>
        /// <exception cref="ArgumentException">
        /// Thrown when the parameter is unrecognized.
        /// </exception>
        public static MobileCarrier GetCarrierFor(string friendlyName)
        {
            // Every enum member, Unknown included, must carry CarrierInfo; one member without it
            // makes this lookup throw before a later match is reached.
            Array viewValues = Enum.GetValues(typeof(MobileCarrier));
            for (int x = 0; x < viewValues.Length; x++)
            {
                MobileCarrier carrier = (MobileCarrier)viewValues.GetValue(x);
                CarrierInfo info = GetCarrierInfoFor(carrier);
                // The match is exact and case-sensitive; if two members share a friendly name, the
                // first in enum order wins.
                if (info.FriendlyName == friendlyName)
                {
                    return carrier;
                }
            }

            throw new ArgumentException("Unrecognized friendly name: " + friendlyName);
        }

        /// <summary>
        /// Returns all of the friendly names for the MobileCarrier enum.
        /// </summary>
        /// <returns>A string collection of all friendly names.</returns>
        public static IEnumerable<string> GetAllFriendlyNames()
        {
            // Names come back in enum value order, one per member, and include the Unknown entry
            // when it has an attribute.
            List<string> names = new List<string>();

            /* Retrieve all friendly names for the MobileCarrier enum, and
             * add them to the list.*/
            Array viewValues = Enum.GetValues(typeof(MobileCarrier));
            for (int x = 0; x < viewValues.Length; x++)
            {
                MobileCarrier carrier = (MobileCarrier)viewValues.GetValue(x);
                names.Add(GetCarrierInfoFor(carrier).FriendlyName);
            }

            return names;
        }

        /// <summary>
        /// Returns the CarrierInfo for the given MobileCarrier.
        /// </summary>
        /// <param name="carrier">The MobileCarrier to use.</param>
        /// <returns>The CarrierInfo for the given MobileCarrier.</returns>
        /// <exception cref="ArgumentNullException">
        /// Thrown when the MobileCarrier is not a known member or does not have
        /// a CarrierInfo attribute associated.
        /// </exception>
        public static CarrierInfo GetCarrierInfoFor(MobileCarrier carrier)
        {
            // A value not defined in the enum, for example a cast integer, has no matching member
            // and ends up here as null.
            MemberInfo carrierType = typeof(MobileCarrier).GetMember(carrier.ToString()).FirstOrDefault();
            if (carrierType == null) throw new ArgumentNullException("Unrecognized enum type.");

            // Only the first CarrierInfo attribute is used, and inherited attributes are not
            // searched.
            CarrierInfo carrierInfo = (CarrierInfo)carrierType.GetCustomAttributes(typeof(CarrierInfo), false).FirstOrDefault();
            if (carrierInfo == null)
            {
                throw new ArgumentNullException(carrier + " missing CarrierInfo attribute");
            }
            return carrierInfo;
        }
    }
}
