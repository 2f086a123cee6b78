/*
 * Collects a fixed set of Windows performance counters, some system-wide and some for one process,
 * and formats their current values plus thread-pool availability as multi-line text for the debug
 * log. The constructor creates every counter once. ToString then samples each counter by its
 * lower-cased id. A counter that failed to create or to read shows as -1.
 */
using System;
using System.Collections.Generic;

namespace Shared
{
    public class LogPCStats
    {
        /// <summary>
        /// Keyed by lower-cased id, so lookups in GetCounterValue ignore case.
        /// </summary>
        Dictionary<string, System.Diagnostics.PerformanceCounter> counters = new Dictionary<string, System.Diagnostics.PerformanceCounter>();

        public LogPCStats(System.Diagnostics.Process proc)
        {
            string procName = proc.ProcessName;    

            CreateCounter("Cpu","Processor", "% Processor Time", "_Total" );
            CreateCounter("Mem","Memory", "Available MBytes", null);

            // Process counters use the process name as the instance name.
            CreateCounter("ProcThreads", "Process", "Thread Count", procName);
            CreateCounter("ProcHandles", "Process", "Handle Count", procName);
            CreateCounter("ProcCpu", "Process", "% Processor Time", procName);           

            CreateCounter("NetHandles", ".NET CLR Memory", "# GC Handles", procName);
            CreateCounter("NetPinned", ".NET CLR Memory", "# of Pinned Objects", procName);
        }        

        private void CreateCounter(string id, string catName, string counterName, string instName )
        {
            try
            {
                System.Diagnostics.PerformanceCounter perfCounter = null;

                // Counters without an instance, such as available memory, take the two-name form;
                // every counter is opened read-only.
                if( !string.IsNullOrEmpty( instName))
                    perfCounter = new System.Diagnostics.PerformanceCounter(catName, counterName, instName, true);
                else
                    perfCounter = new System.Diagnostics.PerformanceCounter(catName, counterName,true);

                counters[id.ToLower()] = perfCounter;
            }
            catch (Exception ex)
            {
                // A failure is only logged; the id stays absent, and later reads of it yield -1.
                FileLogLib.FileLog.Error("LogPCStats PerformanceCounter Failed:    "  + catName + ":" + counterName + " (" + instName + "), " +  ex.ToString());
            }
        }

        private double GetCounterValue(string id, int roundDecimals)
        {
            id = id.ToLower();

            try
            {
                if (counters.ContainsKey(id))
                {
                    System.Diagnostics.PerformanceCounter perfCounter = counters[id];

                    // For rate counters such as % Processor Time, NextValue compares against the
                    // previous sample, so the first read after creation gives 0.
                    float v = perfCounter.NextValue();

                    // For example, 37.4567 with roundDecimals 2 becomes 37.46.
                    return Math.Round((double)v, roundDecimals);
                }
            }
            catch {}
           
            return -1;
        }      

        public void WriteLog()
        {
            FileLogLib.FileLog.Debug(ToString());            
        }

        /// <summary>
        /// Each call takes a fresh sample of every counter, so the CPU figures cover the time since
        /// the previous call.
        /// </summary>
        public string ToString()
        {
            string str = "";
            str += string.Format("==== SYSTEM:      CPU = {0}%             Avail Mem = {1}Mb", GetCounterValue("Cpu", 2), GetCounterValue("Mem", 0));
            str += Environment.NewLine;
            str += string.Format("==== PROCESS:     CPU = {0}%             Threads = {1}    Handles = {2}", GetCounterValue("ProcCpu", 2), GetCounterValue("ProcThreads", 0), GetCounterValue("ProcHandles", 0) );
            str += Environment.NewLine;
            str += string.Format("==== .NET:        GC Handles = {0}       Pinned Objs = {1}", GetCounterValue("NetHandles", 0), GetCounterValue("NetPinned", 0));
            str += Environment.NewLine;

            try
            {
                int worker, completionPort;
                System.Threading.ThreadPool.GetAvailableThreads(out worker, out completionPort);
                str += string.Format("==== Thread Pool: WorkerThreads = {0}    CompletionPortThreads = {1}", worker, completionPort);
                str += Environment.NewLine;
            }
            catch { }            

            return str;
        }
    }
}
