using System.Collections.Generic;

namespace TurboVUi
{
    /// <summary>
    /// Sorts groups first, then named users by name, then unnamed users by UserIDComparer.
    /// </summary>
    public class UserNameComparer : Comparer<User>
    {
        readonly UserIDComparer comparer = new UserIDComparer();
        
        public override int Compare(User u1, User u2) {
            // A null on either side compares as equal to anything.
            if (u1 != null && u2 != null) {
                // move group names to the top of the list
                if (u1.isGroup && !u2.isGroup) {
                    return -1;
                }
                else if (!u1.isGroup && u2.isGroup) {
                    return 1;
                }
                else {
                    return compareUsers(u1, u2);
                }
            }
            else return 0;
        }

        private int compareUsers(User u1, User u2) {
            if (string.IsNullOrEmpty(u1.name) && !string.IsNullOrEmpty(u2.name)) {
                return 1;   // move user with no name down the list
            }
            else if (!string.IsNullOrEmpty(u1.name) && string.IsNullOrEmpty(u2.name)) {
                return -1;  // move user with no name down the list
            }
            else if (!string.IsNullOrEmpty(u1.name) && !string.IsNullOrEmpty(u2.name)) {
                // string.CompareTo is culture-sensitive, so the order follows the current culture.
                return u1.name.CompareTo(u2.name);
            }
            else return comparer.Compare(u1, u2);
        }
    }
}
