using System;

namespace SelvoRix
{
    /// <summary>
    /// Action of a key that has no function: always disabled, and pressing it does nothing.
    /// </summary>
    public class EmptyAction : ActionActivator
    {
        public EmptyAction(DispatchController controller)
            : base(new ActionControlSettings(), controller)
        {
        }

        public override void Validate()
        {
            throw new ActionException("No action is assigned.");
        }

        public override void MouseDown()
        {
        }

        public override void MouseUp()
        {
        }

        public override void Cancel()
        {
        }
    }
}
