/*
 * Periodically re-checks system conditions and sets or clears the matching entries in a shared
 * SystemWarningList, which raises its change event only when its contents actually change. The
 * constructor splits the checks into a long-period list driven by one TaskTimer every ten minutes
 * and a short-period list driven by another every ten seconds. Both timers go through RunTasks,
 * which runs each check in list order and logs any exception so one failing check does not stop
 * the rest. UpdateAll asks both timers to run now through TryInvoke, and UpdateAllAsync starts
 * that call without waiting for it. Every check reads its state from the DispatchController and
 * its ClientManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using FileLogLib;
using Shared;

namespace SelvoRix
{
    public class SystemWarningUpdater
    {
        /// <summary>
        /// Largest clock difference in seconds that is tolerated; the checks use a strict
        /// greater-than, so a gap of exactly 10 s raises no warning, while 10.5 s does.
        /// </summary>
        const double GATEWAY_TIME_ERROR_THRESHOLD = 10;

        DispatchController controller = null;
        SystemWarningList warningList = null;

        /// <summary>
        /// Stays null if the constructor's attempt fails, in which case Update_LogPCStats throws on
        /// every long cycle and RunTasks logs that exception.
        /// </summary>
        LogPCStats stats;

        TaskTimer longPeriodTimer;
        TaskTimer shortPeriodTimer;

        List<Action> longPeriodTasks = new List<Action>();
        List<Action> shortPeriodTasks = new List<Action>();

        public SystemWarningUpdater(DispatchController controller, SystemWarningList warningList)
        {
            this.controller = controller;
            this.warningList = warningList;

            try
            {
                // Writes one stats snapshot right away; any failure is only logged, so the updater
                // still starts without it.
                stats = new LogPCStats(Process.GetCurrentProcess());
                stats.WriteLog();
            }
            catch (Exception e)
            {
                FileLog.Error("LogPCStats cannot be created - " + e.ToString());
            }

            //Setup the timers, the small periods are for tasks that should run frequently,
            //the long periods are for tasks that don't change much and don't take much to run.
            longPeriodTasks.Add(Update_DBLocationNotAccessible);
            longPeriodTasks.Add(Update_DBFullWithin30Days);
            longPeriodTasks.Add(Update_LogPCStats);

            shortPeriodTasks.Add(Update_NoSubscribersLicensedForGPS);
            shortPeriodTasks.Add(Update_GatewayTimesNotInSync);
            shortPeriodTasks.Add(Update_PCTimeOutOfSyncWithGateways);
            shortPeriodTasks.Add(Update_TooManyGatewaysConfigured);

            // The database and stats tasks run on the ten-minute timer.
            longPeriodTimer = new TaskTimer(() =>
            {
                RunTasks(longPeriodTasks);
            }, TimeSpan.FromMinutes(10));

            // The gateway, license and GPS checks run on the ten-second timer.
            shortPeriodTimer = new TaskTimer(() =>
            {
                RunTasks(shortPeriodTasks);
            }, TimeSpan.FromSeconds(10));
        }

        public void UpdateAllAsync()
        {
            // No callback is given and the result is discarded, so the caller never waits for or
            // observes the outcome of UpdateAll.
            new Action(UpdateAll).BeginInvoke(null, null);
        }

        public void UpdateAll()
        {
            // The long-period tasks are requested before the short-period tasks.
            longPeriodTimer.TryInvoke();
            shortPeriodTimer.TryInvoke();
        }

        void RunTasks(IEnumerable<Action> tasks)
        {
            foreach (Action task in tasks)
            {
                // Each task gets its own try block, so an exception in one check is logged and the
                // following checks still run in the same cycle.
                try
                {
                    task();
                }
                catch (Exception e)
                {
                    FileLog.Error("Failed to run warning update task: " + e.ToString());
                }
            }
        }

        void Update_NoSubscribersLicensedForGPS()
        {
            //Only show warning if the license for Dispatch has GPS enabled, but you don't
            //have any subscribers with GPS installed.
            if (controller.GetLicense().GPSOption && !controller.GPSLicenseManager.AnySubscribersLicensed)
            {
                string message = "No subscribers licensed for GPS. Check Dispatch Settings";
                warningList.SetWarning(SystemWarningType.NoSubscribersLicensedForGPS, message);
            }
            else
            {
                warningList.Clear(SystemWarningType.NoSubscribersLicensedForGPS);
            }
        }

        void Update_DBLocationNotAccessible()
        {
            // Without a DBManager there is nothing to test, so any earlier warning is removed.
            if (controller.DBManager != null)
            {
                try
                {
                    //Test the database location, this makes sure the location stored in the registry
                    //can be used. It is still possible for the location to become inaccessible later,
                    //but it is unlikely.
                    controller.DBManager.TestDatabaseLocationValidity();
                    warningList.Clear(SystemWarningType.DBLocationNotAccessible);
                }
                catch (Exception)
                {
                    string message = "Storage not accessible. Check permissions on drive: " + controller.DBHistoryPath;
                    warningList.SetWarning(SystemWarningType.DBLocationNotAccessible, message);
                }
            }
            else
            {
                warningList.Clear(SystemWarningType.DBLocationNotAccessible);
            }
        }

        void Update_DBFullWithin30Days()
        {
            if (controller.DBManager != null && controller.DriveSizeMonitor != null)
            {
                double days = controller.DriveSizeMonitor.DaysUntilFull;
                // The limit is inclusive: 30.0 days left sets the warning, 30.5 days clears it.
                if (days <= 30)
                {
                    string message = "Less than 30 days storage left. DB Archive: " + controller.DBHistoryPath;
                    warningList.SetWarning(SystemWarningType.DBFullWithin30Days, message);
                }
                else
                {
                    warningList.Clear(SystemWarningType.DBFullWithin30Days);
                }
            }
            else
            {
                warningList.Clear(SystemWarningType.DBFullWithin30Days);
            }
        }

        void Update_PCTimeOutOfSyncWithGateways()
        {
            if (controller.ClientManager.GetAllClients().Length > 0)
            {
                // Read once so that every client is compared against the same instant; GatewayTime
                // is compared directly with this UTC value.
                DateTime pcTime = DateTime.UtcNow;

                Func<TurboVUi.TurboVUi_Gateway_Client, bool> bad = (c) =>
                {
                    //Allow a 10 second window, this should mitigate network time vs pc time vs gateway time
                    return Math.Abs(pcTime.Subtract(c.GatewayTime).TotalSeconds) > GATEWAY_TIME_ERROR_THRESHOLD;
                };

                // Only connected clients are checked, so a disconnected gateway with a stale clock
                // never triggers this warning; for example, a connected gateway 12 s behind the PC
                // sets it.
                if (controller.ClientManager.GetAllClients().Where((c) => c.IsConnected()).Where(bad).Any())
                {
                    string message = "This PC does not have the same time as its connected gateways.";
                    warningList.SetWarning(SystemWarningType.PCTimeNotInSync, message);
                }
                else
                {
                    warningList.Clear(SystemWarningType.PCTimeNotInSync);
                }
            }
            else
            {
                warningList.Clear(SystemWarningType.PCTimeNotInSync);
            }
        }

        void Update_GatewayTimesNotInSync()
        {
            //Use the first clients time as the reference
            if (controller.ClientManager.GetAllClients().Length > 0)
            {
                // The reference is the first connected client; when none is connected the first
                // client is used, but then no gateway is compared against it.
                var refTime = (controller.ClientManager.GetAllClients().FirstOrDefault((c) => c.IsConnected()) ?? controller.ClientManager.GetAllClients().First()).GatewayTime;

                // Math.Abs makes the check symmetric, so a gateway ahead of or behind the
                // reference counts equally; with the reference at 10:00:00, a gateway at 10:00:15
                // differs by 15 s and triggers the warning.
                Func<TurboVUi.TurboVUi_Gateway_Client, bool> bad = (c) =>
                {
                    //Allow a 10 second window, this should mitigate network time vs pc time vs gateway time
                    return Math.Abs(refTime.Subtract(c.GatewayTime).TotalSeconds) > GATEWAY_TIME_ERROR_THRESHOLD;
                };

                // The reference client also passes through this filter, but its difference from
                // itself is zero.
                if (controller.ClientManager.GetAllClients().Where((c) => c.IsConnected()).Where(bad).Any())
                {
                    string message = "One or more gateways do not have the same time as the other gateways.";
                    warningList.SetWarning(SystemWarningType.GatewayTimesNotInSync, message);
                }
                else
                {
                    warningList.Clear(SystemWarningType.GatewayTimesNotInSync); 
                }
            }
            else
            {
                warningList.Clear(SystemWarningType.GatewayTimesNotInSync); 
            }
        }

        void Update_LogPCStats()
        {
            stats.WriteLog();
        }

        void Update_TooManyGatewaysConfigured()
        {
            int configuredCount = controller.ClientManager.GetAllClients().Length;
            // The message quotes this ClientManager limit rather than the license's MaxConnections
            // value.
            int allowedMax = controller.ClientManager.MaximumAllowedConnections;

            // A license MaxConnections of zero or less never sets the warning; otherwise, for
            // example, 5 configured clients against an allowed maximum of 4 give the message "has
            // 4 connections while there are 5".
            if (controller.GetLicense().MaxConnections > 0 && configuredCount > allowedMax)
            {
                string message = "The installed license key has " + allowedMax +
                    " connections while there are " +configuredCount + " connections configured above. Some connections will be disabled until the license key is upgraded.";

                warningList.SetWarning(SystemWarningType.TooManyGatewaysConfigured, message);
            }
            else
            {
                warningList.Clear(SystemWarningType.TooManyGatewaysConfigured);
            }
        }
    }
}
