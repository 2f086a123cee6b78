/*
 * Keeps the placemarkers users add and the fence built for each, saved in one settings file under
 * the given data folder. The constructor loads that file and builds a fence for every saved
 * marker. Add saves the file first and lists the marker and registers its fence only when the save
 * succeeds. Remove takes the marker out of the list and file, then unregisters its fence. Lists
 * and file change together under a lock on fences; fence manager calls and events come after it.
 */
using System.Collections.Generic;
using System.IO;
using SelvoRix;

namespace GPSHandler
{
    /// <summary>
    /// A placemarker with the circle fence around it.
    /// </summary>
    public class PlacemarkerFence
    {
        public PlacemarkerFence(PlacemarkerData placemarkerData, AbstractFenceConditionLogic geofence)
        {
            this.PlacemarkerData = placemarkerData;
            this.Geofence = geofence;
        }

        public PlacemarkerData PlacemarkerData { get; private set; }
        public AbstractFenceConditionLogic Geofence { get; private set; }
    }

    /// <summary>
    /// The placemarkers users add on the map, kept for all users in the data folder
    /// (DynamicGPSFileSettings), each with a fence in the GeoFenceConditionManager. Saving throws
    /// an IOException or UnauthorizedAccessException when the folder is not writable.
    /// </summary>
    public class PlacemarkerManager
    {
        /// <summary>
        /// Joined to the data folder given to the constructor to form the file's path.
        /// </summary>
        public const string FILE_NAME = "Placemarkers.ndx";

        private readonly GeoFenceConditionManager fenceManager;
        private readonly DynamicGPSFileSettings settings;
        private readonly List<PlacemarkerFence> fences = new List<PlacemarkerFence>();

        public event Action<PlacemarkerFence> OnPlacemarkerAdded;
        public event Action<PlacemarkerFence> OnPlacemarkerRemoved;

        public PlacemarkerManager(GeoFenceConditionManager fenceManager, string allUsersDataDir)
        {
            this.fenceManager = fenceManager;
            settings = new DynamicGPSFileSettings(Path.Combine(allUsersDataDir, FILE_NAME));
            // Must run before the placemarkers are read, since fences are built from the loaded
            // list.
            settings.LoadSettings();
            foreach (PlacemarkerData data in settings.placemarkers)
            {
                fences.Add(new PlacemarkerFence(data, DefaultGPSControl.CreateFenceForMarker(data)));
            }
        }

        public IEnumerable<PlacemarkerFence> GetPlacemarkerFences()
        {
            lock (fences)
            {
                // Returns a copy, so callers can enumerate it while others add or remove markers.
                return fences.ToArray();
            }
        }

        public void Add(PlacemarkerData data)
        {
            // Built outside the lock; it is discarded if the save below fails.
            PlacemarkerFence fence = new PlacemarkerFence(data, DefaultGPSControl.CreateFenceForMarker(data));
            lock (fences)
            {
                settings.placemarkers.Add(data);
                try
                {
                    settings.SaveSettings();
                }
                catch
                {
                    settings.placemarkers.Remove(data);
                    throw;
                }
                fences.Add(fence);
            }
            // Runs outside the lock, only after a successful save.
            fenceManager.Add(fence.Geofence);
            if (OnPlacemarkerAdded != null) OnPlacemarkerAdded(fence);
        }

        public void RemovePlacemarker(PlacemarkerData data)
        {
            PlacemarkerFence fence;
            lock (fences)
            {
                // Matched with PlacemarkerData.Equals; an unknown marker returns without saving or
                // raising anything.
                fence = fences.Find(f => f.PlacemarkerData.Equals(data));
                if (fence == null)
                {
                    return;
                }
                fences.Remove(fence);
                settings.placemarkers.Remove(fence.PlacemarkerData);
                // If this save throws, the marker is already gone from both in-memory lists, and
                // the fence manager call and event below are skipped.
                settings.SaveSettings();
            }
            fenceManager.Remove(fence.Geofence);
            if (OnPlacemarkerRemoved != null) OnPlacemarkerRemoved(fence);
        }
    }
}
