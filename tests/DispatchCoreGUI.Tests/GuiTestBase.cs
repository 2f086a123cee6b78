using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// Consoles and stand-ins (ConsoleTestBase) with real WinForms controls under Xvfb: shown forms, waits that keep the
/// UI thread's messages running, and private members reached by reflection.
/// </summary>
public abstract class GuiTestBase : ConsoleTestBase
{
    /// <summary>Shows the form, or a control docked in a new 800x600 form.</summary>
    protected Form Shown(Control control)
    {
        Form form = control as Form;
        if (form == null)
        {
            control.Dock = DockStyle.Fill;
            form = new Form { Controls = { control }, Size = new Size(800, 600) };
        }
        Own(form).Show();
        return form;
    }

    /// <summary>Waits with the UI thread's messages running.</summary>
    protected static new void Until(Func<bool> condition)
    {
        Assert.True(SpinWait.SpinUntil(() => { Application.DoEvents(); return condition(); }, 20000));
    }

    /// <summary>
    /// Runs the action, closing each message box it shows with the answer (waiting for one when waitForBox) and giving
    /// each other modal form it opens to the handler until it handles it (returns true); returns the last box's text, or null.
    /// </summary>
    protected static string Boxed(Action action, bool waitForBox = false, Func<Form, bool> handle = null, DialogResult answer = DialogResult.Cancel)
    {
        string shown = null;
        var handled = new HashSet<Form>();
        using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        shown = Field<string>(f, "msgbox_text");
                        f.DialogResult = answer;
                    }
                    else if (handle != null && f.Modal && !handled.Contains(f) && handle(f)) handled.Add(f);
                }
            };
            timer.Start();
            action();
            if (waitForBox) Until(() => shown != null);
        }
        return shown;
    }

    protected static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    protected static object Call(object o, string method, params object[] args)
    {
        return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.FlattenHierarchy).Invoke(o, args);
    }
}
