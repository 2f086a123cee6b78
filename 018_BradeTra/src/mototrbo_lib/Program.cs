/*
 * Starts the Windows Forms application. Visual styles are set before any window is created, then
 * Application.Run shows Form1 and blocks until it closes.
 */
using System;
using System.Windows.Forms;
using mototrbo_lib.XCMP;
using BradeTra;
using BradeTra.Payload;
using FileLogLib;

namespace mototrbo_lib
{
    static class Program
    {
        static public bool IsRunning = true;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
