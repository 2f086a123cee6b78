/*
 * Maps between the stored user record and the runtime User. The stored record is an id plus one
 * type value, and the User is an id plus MDC, digital-radio and group flags. Reading sets the
 * flags from the type, and writing picks the type from the flags.
 */
using System;
using TurboVUi;

namespace SelvoRix
{
    /// <summary>
    /// Converts between the stored user settings and the runtime User. None and UnknownId both
    /// give a User with no type flags, and that is stored back as None.
    /// </summary>
    public static class UserToSettingsConverter
    {
        public static User GetUserFromUserSettings(UserFileSettings userSettings)
        {
            if (userSettings == null)
            {
                throw new ArgumentNullException("Null user settings not allowed.");
            }

            User user = new User();
            // The id is copied for every type, including None.
            user.id = userSettings.Id;

            switch (userSettings.Type)
            {
                case UserTypeFileSettings.None:
                {
                    break;
                }
                case UserTypeFileSettings.MDCPrivate:
                {
                    user.isMDC = true;
                    break;
                }
                case UserTypeFileSettings.MDCGroup:
                {
                    user.isMDC = true;
                    user.isGroup = true;
                    break;
                }
                case UserTypeFileSettings.DigitalPrivate:
                {
                    user.isMototrboRadio = true;
                    break;
                }
                case UserTypeFileSettings.DigitalGroup:
                {
                    user.isMototrboRadio = true;
                    user.isGroup = true;
                    break;
                }
                case UserTypeFileSettings.UnknownId:
                {
                    break;
                }
                default:
                {
                    // Any type value outside the six listed throws ArgumentException naming the
                    // value.
                    throw new ArgumentException("Unhandled " + typeof(UserTypeFileSettings).Name + " : " + userSettings.Type);
                }
            }
            

            return user;
        }

        public static UserFileSettings GetUserSettingsFromUser(User user)
        {
            if (user == null)
            {
                throw new ArgumentNullException("User cannot be null");
            }

            UserFileSettings userSettings = new UserFileSettings();
            userSettings.Id = (uint)user.id;

            // Stays None when neither the MDC nor the digital-radio flag is set, so a group flag
            // on its own is dropped.
            userSettings.Type = UserTypeFileSettings.None;
            
            // MDC is tested first, so a User flagged both MDC and digital-radio is stored as an
            // MDC type. In a round trip, DigitalGroup reads as isMototrboRadio and isGroup and is
            // written back as DigitalGroup.
            if (user.isMDC && user.isGroup)
            {
                userSettings.Type = UserTypeFileSettings.MDCGroup;
            }
            else if (user.isMDC && !user.isGroup)
            {
                userSettings.Type = UserTypeFileSettings.MDCPrivate;
            }
            else if (user.isMototrboRadio && user.isGroup)
            {
                userSettings.Type = UserTypeFileSettings.DigitalGroup;
            }
            else if (user.isMototrboRadio && !user.isGroup)
            {
                userSettings.Type =  UserTypeFileSettings.DigitalPrivate;
            }

            return userSettings;
        }
    }
}
