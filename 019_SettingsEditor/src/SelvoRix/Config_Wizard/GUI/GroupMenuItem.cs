/*
 * A Krypton context menu item that pairs its display text with an ActionActivator, fixed at
 * construction because the property's setter is private.
 */
using ComponentFactory.Krypton.Toolkit;

namespace SelvoRix.Config_Wizard.GUI
{
    class GroupMenuItem : KryptonContextMenuItem
    {
        private ActionActivator action;
        public ActionActivator Action
        {
            get
            {
                return action;
            }
            private set
            {
                action = value;
            }
        }


        public GroupMenuItem(string text, ActionActivator action)
        {
            Text = text;
            // No null check: a null activator is stored and returned as-is.
            Action = action;
        }
    }
}
