/*
 * Keeps a list of dispatch user names, starting empty, tied to the file path it is given.
 */
using System.Collections.Generic;
using CustomSerializer;

namespace SelvoRix {
    public class DispatchUserSettings : FileSettingsSerializer {

        public List<string> dispatchUsers = new List<string>();

        public DispatchUserSettings(string path)
            : base(path) {

        }
    }
}
