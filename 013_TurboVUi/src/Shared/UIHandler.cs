using System;
using System.Windows.Forms;

namespace Shared
{
    /// <summary>
    /// Runs code on the UI thread: the thread of the first open form that has a window. With no such form (or when
    /// already on that thread) the code runs at once on the calling thread.
    /// </summary>
    public class UIHandler
    {
        static readonly UIHandler instance = new UIHandler();

        public static UIHandler Instance
        {
            get { return instance; }
        }

        static Control Target()
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form.IsHandleCreated && !form.IsDisposed) return form;
            }
            return null;
        }

        /// <summary>Waits until the code has run.</summary>
        public object Invoke(Delegate method)
        {
            Control target = Target();
            if (target != null && target.InvokeRequired) return target.Invoke(method);
            return method.DynamicInvoke();
        }

        /// <summary>Returns at once when another thread runs the code.</summary>
        public IAsyncResult BeginInvoke(Delegate method)
        {
            Control target = Target();
            if (target != null && target.InvokeRequired) return target.BeginInvoke(method);
            method.DynamicInvoke();
            return null;
        }
    }
}
