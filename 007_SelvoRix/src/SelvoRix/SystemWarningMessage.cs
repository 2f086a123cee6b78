/*
 * Holds an immutable pair of warning type and non-null message, and compares by both values so
 * that equal warnings match in collections. The hash uses only the type, which stays consistent
 * with Equals.
 */
using System;
using System.Windows.Forms;

namespace SelvoRix
{
    public class SystemWarningMessage
    {
        public SystemWarningType Warning { get; private set; }
        public string Message { get; private set; }

        public SystemWarningMessage(SystemWarningType warning, string message)
        {
            Warning = warning;
            if (message == null) throw new ArgumentNullException("message");
            Message = message;
        }
        public override bool Equals(object obj)
        {
            SystemWarningMessage s = obj as SystemWarningMessage;
            return (s != null && s.Warning == this.Warning && s.Message == this.Message);
        }
        public override int GetHashCode()
        {
            return Warning.GetHashCode();
        }
        public override string ToString()
        {
            return Message;
        }
    }
}
