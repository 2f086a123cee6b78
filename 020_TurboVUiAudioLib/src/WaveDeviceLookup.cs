/*
 * Keeps cached lists of audio input and output devices, built from DirectSound enumeration and
 * tagged with WinMM device indices, and answers name lookups against them. The static constructor
 * fills both lists once, then a timer rebuilds them every four seconds on a pool thread. Each
 * rebuild clears and refills a list under a lock on that list. Lookups through
 * GetDeviceInfoFromName take the same lock, so they see either the old or the new contents. Names
 * match by case-insensitive substring, and a miss yields a fresh DeviceInfo rather than null.
 */
using NAudio.Wave;
using SlimDX.DirectSound;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace TurboVUiAudioLib
{
    public static class WaveDeviceLookup
    {
        static List<DeviceInfo> OutputList = new List<DeviceInfo>();
        static List<DeviceInfo> InputList = new List<DeviceInfo>();
        
        /// <summary>
        /// Held in a static field so the timer stays referenced and keeps firing for the life of
        /// the type.
        /// </summary>
        static Timer timer;
        static int lastCount = 0;
        /// <summary>
        /// Product name WinMM reports for index -1, the wave mapper; the output pass runs after the
        /// input pass, so its value is the one left after each rebuild.
        /// </summary>
        static string MicrosoftSoundMapperStr = "";

        static WaveDeviceLookup()
        {
            // The first fill runs synchronously inside the static constructor, so the lists are
            // populated before any member of the type can be used; the timer's due time of 0 then
            // triggers another rebuild at once, followed by one every 4000 ms.
            UpdateDevices(null);
            timer = new Timer(UpdateDevices, null, 0, 4000);
        }

        public static string MicrosoftSoundMapper
        {
            get
            {
                return MicrosoftSoundMapperStr;
            }
        }
        
        /// <summary>
        /// Timer callback, and the state argument is ignored. The two rebuilds take separate locks,
        /// so the input and output lists are not updated together atomically.
        /// </summary>
        static void UpdateDevices(object obj)
        {
            UpdateInputDevices();
            UpdateOutputDevices();
        }

        static void UpdateInputDevices()
        {
            lock (InputList)
            {
                // Clearing and refilling inside the lock means a lookup waiting on the lock only
                // sees the complete new list.
                InputList.Clear();
                foreach (var di in TurboVUiRecorder.GetDevices())
                {
                    var d = new DeviceInfo();
                    d.Name = di.Description;
                    d.DirectSoundId = di;
                    InputList.Add(d);
                }

                // Starts at -1, the WinMM wave mapper index, and runs up to DeviceCount - 1; with
                // 2 devices it queries -1, 0 and 1.
                for (int a = -1; a < WaveIn.DeviceCount; a++)
                {
                    // A failure for one index is swallowed so the remaining indices are still
                    // queried.
                    try
                    {
                        var wic = WaveIn.GetCapabilities(a);
                        // Links the WinMM index to the first DirectSound entry whose description
                        // contains the WinMM product name, ignoring case.
                        var di = GetDeviceInfoFromName(InputList, wic.ProductName);
                        if (di != null)
                        {
                            di.WinMMId = a;
                        }

                        if (a == -1)
                        {
                            MicrosoftSoundMapperStr = wic.ProductName;
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        static void UpdateOutputDevices()
        {
            lock (OutputList)
            {
                OutputList.Clear();
                foreach (var di in (SlimDX.DirectSound.DirectSound.GetDevices()))
                {
                    var d = new DeviceInfo();
                    d.Name = di.Description;
                    d.DirectSoundId = di;
                    OutputList.Add(d);
                }

                for (int a = -1; a < WaveOut.DeviceCount; a++)
                {
                    try
                    {
                        var wic = WaveOut.GetCapabilities(a);
                        var di = GetDeviceInfoFromName(OutputList, wic.ProductName);
                        if (di != null)
                        {
                            di.WinMMId = a;
                        }

                        if (a == -1)
                        {
                            MicrosoftSoundMapperStr = wic.ProductName;
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Linear scan that returns the first entry whose Name contains name, ignoring case;
        /// "speakers" matches "Speakers (USB Audio)". A miss returns a new DeviceInfo that is not
        /// in the list, so callers test its Name instead of checking for null.
        /// </summary>
        static DeviceInfo GetDeviceInfoFromName(List<DeviceInfo> devList, string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("Device name cannot be null");
            }

            lock (devList)
            {
                foreach(var dev in devList)
                {
                    if (dev.Name.ToLower().Contains(name.ToLower()))
                    {
                        return dev;
                    }
                }
            }

            return new DeviceInfo();
        }

        public static bool HasOutputDevice(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("Name cannot be null.");
            }

            // Asking for the mapper by name is answered by list size: it counts as present only
            // when more than one output entry is listed.
            if (name.ToLower() == MicrosoftSoundMapperStr.ToLower())
            {
                return OutputList.Count > 1;
            }
            
            // Reports a device only when the matched entry carries a non-empty Name.
            return string.IsNullOrEmpty(GetDeviceInfoFromName(OutputList, name).Name) == false;
        }

        public static bool HasInputDevice(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("Name cannot be null.");
            }

            if (name.ToLower() == MicrosoftSoundMapperStr.ToLower())
            {
                return InputList.Count > 1;
            }

            return string.IsNullOrEmpty(GetDeviceInfoFromName(InputList, name).Name) == false;
        }

        public static DeviceInfo GetOutputDeviceInfo(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("Name cannot be null.");
            }

            return GetDeviceInfoFromName(OutputList, name);
        }

        public static DeviceInfo GetInputDeviceInfo(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("Name cannot be null.");
            }

            return GetDeviceInfoFromName(InputList, name);
        }

        /// <summary>
        /// Reverse lookup from a WinMM index to the DirectSound identity of the first output entry
        /// tagged with that index; an unmatched index returns a new DeviceInformation.
        /// </summary>
        public static DeviceInformation GetDirectSoundOutputFromWinMM(int winMMId)
        {
            lock (OutputList)
            {
                foreach (var di in OutputList)
                {
                    if (di.WinMMId == winMMId)
                    {
                        return di.DirectSoundId;
                    }
                }

                return new DeviceInformation();
            }
        }

        /// <summary>
        /// Has no null check of its own; a null name reaches GetDeviceInfoFromName, which throws
        /// ArgumentNullException.
        /// </summary>
        public static int GetOutputDeviceId(string name)
        {
            return GetDeviceInfoFromName(OutputList, name).WinMMId;
        }

        public static int GetInputDeviceId(string name)
        {
            return GetDeviceInfoFromName(InputList, name).WinMMId;
        }

        /// <summary>
        /// Searches the input list and then the output list, and returns true if either lookup
        /// yields an entry with a non-empty Name.
        /// </summary>
        public static bool DoesDeviceExist(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("Name cannot be null.");
            }

            var di = GetInputDeviceInfo(name);
            var dio = GetOutputDeviceInfo(name);
            
            return string.IsNullOrEmpty(di.Name) == false ||
                string.IsNullOrEmpty(dio.Name) == false;
        }
    }
}
