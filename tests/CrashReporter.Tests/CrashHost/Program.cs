using System;
using System.Windows.Forms;
using CrashReporter;

// Installs the crash handlers with args[0] as the application info, then throws: from Main, or with a
// second argument "ui" from a form's Paint handler (the form then closes itself).
static class Program
{
    static void Main(string[] args) {
        CrashException.Init(args[0]);
        if(args.Length > 1 && args[1] == "ui") {
            Form form = new Form();
            bool thrown = false;
            form.Paint += (s, e) => {
                if(!thrown) {
                    thrown = true;
                    form.BeginInvoke(new Action(form.Close));
                    throw new InvalidOperationException("ui crash " + args[0]);
                }
            };
            Application.Run(form);
            return;
        }
        throw new InvalidOperationException("outer " + args[0], new ArgumentException("inner " + args[0]));
    }
}
