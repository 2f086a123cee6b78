using System;

namespace SelvoRix
{
    /// <summary>
    /// Contains the file settings data required to create
    /// to hold all of the information for a specific user.
    /// </summary>
    [Serializable]
    public class UserFileSettings
    {
        /// <summary>
        /// The Id for the user that these settings belong to.
        /// </summary>
        public uint Id = 0;

        /// <summary>
        /// The User type these settings represent.
        /// </summary>
        public UserTypeFileSettings Type = UserTypeFileSettings.None;
    }
}
