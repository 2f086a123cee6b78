/*
 * Console entry point that expects exactly one argument naming an existing directory, then calls
 * DBManager.MeasureDiskSpeed to run a five-second disk speed test there and prints the operation
 * count and elapsed seconds. Each bad-input or failed-test path prints a message and returns
 * normally.
 */
using System;
using DBManagerLib;
using System.IO;

namespace DatabaseViewer
{
    public class SpeedTestCmdLine
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Console.WriteLine("Entering main.");
            if (args.Length != 1)
            {
                Console.WriteLine("usage: [path_to_test]");
            }
            else
            {
                if (!Directory.Exists(args[0]))
                {
                    Console.WriteLine("Directory does not exist.");
                }
                else
                {
                    DiskSpeedStats stats = DBManager.MeasureDiskSpeed(args[0], TimeSpan.FromSeconds(5));
                    // A null result means the measurement could not finish, so it is reported
                    // instead of being read.
                    if (stats == null)
                    {
                        Console.WriteLine("Unable to complete test.");
                    }
                    else
                    {
                        Console.WriteLine("Operations: " + stats.TotalOperations + "\nRuntime (secs): " + stats.ElapsedOperationTime.TotalSeconds);
                    }
                }
            }
        }
    }
}
