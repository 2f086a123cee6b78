/*
 * Tracks which wizard control is showing. Pending controls sit on a stack whose top is the current
 * control, and controls already left sit on a second history stack. NextState moves the current
 * control to history and pushes its follow-on controls so that the first of them becomes current.
 * PrevState undoes exactly that step.
 */
using System.Collections.Generic;

namespace SelvoRix.Config_Wizard
{
    /// <summary>
    /// This is a class to manage which settings control
    /// is displayed by the TelemetryConfigWizard.  This
    /// provides an object to hold the user control that
    /// is displayed and the transations to the next
    /// user control based on the users choice.
    /// </summary>
    public class WizardStateTraverser
    {
        /// <summary>
        /// Pending controls, with the current one on top. The stack must hold at least one control,
        /// because GetCurrentState and HasNext use Peek, which throws on an empty stack.
        /// </summary>
        private Stack<IWizardUserControl> stack = new Stack<IWizardUserControl>();
        private Stack<IWizardUserControl> history = new Stack<IWizardUserControl>();

        public WizardStateTraverser(IWizardUserControl state)
        {
            AddStatesToStack(new IWizardUserControl[] { state });
        }

        public WizardStateTraverser(IWizardUserControl[] states)
        {
            AddStatesToStack(states);
        }

        /// <summary>
        /// Pushes in reverse so that states[0] ends on top. For [B, C], C is pushed first and B
        /// becomes current.
        /// </summary>
        private void AddStatesToStack(IWizardUserControl[] states)
        {
            for(int i = states.Length - 1; i >= 0; i--)
            {
                stack.Push(states[i]);
            }
        }

        public IWizardUserControl GetCurrentState()
        {
            return stack.Peek();
        }

        public void NextState()
        {
            if (HasNext())
            {
                IWizardUserControl currentControl = stack.Pop();

                history.Push(currentControl);

                IWizardUserControl[] nextControls = currentControl.GetNextWizardControls();

                if (nextControls != null && nextControls.Length > 0)
                {
                    AddStatesToStack(nextControls);
                }
            }
        }

        /// <summary>
        /// Undo relies on GetNextWizardControls returning as many controls as it did when NextState
        /// ran. With stack [B, C] and history [A], A returns [B, C], both are popped, and A is
        /// current again.
        /// </summary>
        public void PrevState()
        {
            if (HasPrevious())
            {
                IWizardUserControl currentControl = history.Pop();

                IWizardUserControl[] nextControls = currentControl.GetNextWizardControls();

                if (nextControls != null)
                {
                    foreach (IWizardUserControl ctrl in nextControls)
                    {
                        stack.Pop();
                    }
                }

                stack.Push(currentControl);
            }
        }

        public bool HasNext()
        {
            IWizardUserControl[] nextControls = GetCurrentState().GetNextWizardControls();
            return (nextControls != null && nextControls.Length > 0) || stack.Count >= 2;
        }

        public bool HasPrevious()
        {
            return history.Count >= 1;
        }
    }
}
