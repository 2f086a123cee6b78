using System;

namespace SelvoRix
{
    /// <summary>
    /// An action cannot run now; the message tells the operator why.
    /// </summary>
    public class ActionException : Exception
    {
        public ActionException(string message)
            : base(message)
        {
        }
    }

    public enum ActionActivatorStateChangeEnum
    {
        Enabled
    }
}
