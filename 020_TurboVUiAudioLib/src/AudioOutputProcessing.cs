/*
 * Plays incoming mono 16-bit audio streams through DirectSound, with one DSAudioHolder per AudioID
 * kept in a static expiring dictionary. AddAudioData looks up or creates the holder, creating and
 * starting its DSStreamPlayer on first use. It then extends the entry's one-second lifespan and
 * writes the samples as bytes. On expiry, holders that still have data to play are kept, and the
 * rest are disposed and removed. Every access to the dictionary goes through lockObj. Mute state
 * applies to existing holders and is passed to new ones when they are created.
 */
using System;
using SlimDX.Multimedia;
using SlimDirectSoundAudio;
using Shared;
using FileLogLib;
using TurboVUi;

namespace TurboVUiAudioLib
{
    public class AudioOutputProcessing
    {        
        private const int bufferCount = 2;  // this has to be at least 2 or else problems with the audio player happen.        

        /// <summary>
        /// Maps each AudioID to its playing holder; maintenance runs every maintenanceInterval and
        /// raises OnItemExpired for entries past their lifespan.
        /// </summary>
        static ExpirableDictionary<AudioID, DSAudioHolder> hash = null;

        static bool muted = false;
        static readonly TimeSpan bufferLen = TimeSpan.FromMilliseconds(100);
        static readonly TimeSpan playerExpiration = TimeSpan.FromSeconds(1), maintenanceInterval = TimeSpan.FromSeconds(5);  // We will add 1 second to expired at a time.
        
        /// <summary>
        /// Guards every read and change of hash; C# lock is re-entrant, so GetOrCreateAudioHolder
        /// can call GetHolder and Clear while already holding it.
        /// </summary>
        static object lockObj = new object();
        /// <summary>
        /// One notification manager is shared by every DSStreamPlayer this class creates.
        /// </summary>
        static INotificationManager notificationManager = new DedicatedThreadNotificationManager();

        static public event OnAudioStreamFinishedPlayingDel OnAudioStreamFinishedPlaying;

        static bool allowOnlyOneStream = false;
        public static bool AllowOnlyOneStream
        {
            get { return allowOnlyOneStream; }
            set { allowOnlyOneStream = value; }
        }     
        
        static AudioOutputProcessing()
        {                        
            AllowOnlyOneStream = false;

            hash = new ExpirableDictionary<AudioID, DSAudioHolder>(maintenanceInterval);

            hash.OnItemExpired += new Shared.OnItemExpireDel<AudioID, DSAudioHolder>(hash_OnItemExpired);

            DSAudioHolder.OnAudioStopped += new OnAudioStoppedDel(DSAudioHolder_OnAudioStopped);
        }

        /// <summary>
        /// Runs during dictionary maintenance; leaving removeItem untouched lets the entry go, so
        /// the holder must be disposed here or its player would keep running unreferenced.
        /// </summary>
        private static void hash_OnItemExpired(AudioID key, DSAudioHolder holder, ref bool removeItem)
        {           
            if (holder.HasDataToPlay())
            {
                removeItem = false; // do not remove, as there is still data to play..
            }
            else
            {                
                holder.Dispose(); // we are going to remove it, so make sure it is disposed first..
            }
        }

        public static bool Muted
        {
            get { return muted; }
            set
            {                
                // The field is set before taking the lock, so a holder created concurrently reads
                // the new value through Muted in its constructor.
                muted = value;
                lock (lockObj)
                {
                    foreach (DSAudioHolder holder in hash.GetValues())
                    {
                        holder.SetMute(muted);
                    }
                }
               
            }
        }

        public static bool IsPlayingAnyAudio()
        {
            lock (lockObj)
            {
                foreach (DSAudioHolder holder in hash.GetValues())
                {
                    if (holder.HasDataToPlay())
                    {
                        return true;
                    }
                }
            }
            return false;

        }

        public static void Clear()
        {
            lock (lockObj)
            {
                // Values are copied out before clearing so each holder can be disposed after it is
                // no longer reachable through GetHolder.
                DSAudioHolder[] holders = hash.GetValues();

                hash.Clear();

                foreach (DSAudioHolder holder in holders)
                {
                    holder.Dispose();
                }
            }
        }

        public static void AddAudioData(AudioID aid, short[] mono16BitData, int packetNum, DeviceInfo deviceInfo, float leftVol, float rightVol)
        {            
            DSAudioHolder holder = GetOrCreateAudioHolder(aid, deviceInfo);
                        
            // Null when creating the player threw before the holder was assigned; the packet is
            // then dropped.
            if (holder != null)
            {
                lock (lockObj)
                {
                    // Pushes expiry to one second from now, so a stream stays alive as long as
                    // packets keep arriving at least that often.
                    hash.ResetItemLifeSpan(aid, playerExpiration);                    
                }

                holder.SetLeftRightVolume(leftVol, rightVol);

                // Each short becomes two bytes, e.g. 160 samples give 320 bytes; BlockCopy keeps
                // the machine's byte order.
                byte[] byteArr = new byte[mono16BitData.Length * 2];

                Buffer.BlockCopy(mono16BitData, 0, byteArr, 0, byteArr.Length);

                holder.WriteData(byteArr);
            }
        }

        private static DSAudioHolder GetOrCreateAudioHolder(AudioID aid, DeviceInfo deviceInfo)
        {
            DSAudioHolder holder;
            // if it already exist, then update it's expiration and return it..
            lock (lockObj)
            {
                holder = GetHolder(aid);

                if (holder == null)
                {
                    // Creating a new stream in single-stream mode first disposes every existing
                    // holder.
                    if (AllowOnlyOneStream)
                    {
                        Clear();
                    }

                    // if not, then create it and start it..
                    try
                    {
                        DSStreamPlayer streamPlayer = new DSStreamPlayer(deviceInfo.DirectSoundId, CreateWaveFormat(), bufferCount, bufferLen, notificationManager);

                        holder = new DSAudioHolder(aid, deviceInfo, streamPlayer, Muted);
                        
                        // The holder is registered before the player starts, so it is already
                        // tracked once playback begins.
                        hash.AddItem(aid, holder, playerExpiration);
                        streamPlayer.Start();
                    }
                    catch (Exception)
                    {
                    }
                }

                return holder;
            }            
        }

        private static DSAudioHolder GetHolder(AudioID aid)
        {
            lock (lockObj)
            {
                if (hash.ContainsKey(aid))
                {
                    DSAudioHolder holder = hash.GetValue(aid);
                    // A disposed holder counts as absent, so the caller creates a fresh one for
                    // that id.
                    if (holder != null && !holder.IsDisposed())
                    {
                        return holder;
                    }
                }
            }
            return null;
        }

        private static WaveFormat CreateWaveFormat()
        {
            WaveFormat waveFormat = new WaveFormat();
            waveFormat.FormatTag = WaveFormatTag.Pcm;
            waveFormat.SamplesPerSecond = Shared.GlobalAudioSettings.AudioSettings.SamplesPerSecond;
            waveFormat.BitsPerSample = (short)Shared.GlobalAudioSettings.AudioSettings.BitsPerSample;
            waveFormat.Channels = 1;

            // Mono, so for 16 bits per sample BlockAlignment is 2 bytes, and at 8000 samples per
            // second AverageBytesPerSecond is 16000.
            waveFormat.BlockAlignment = (short)(waveFormat.BitsPerSample * waveFormat.Channels / 8);
            waveFormat.AverageBytesPerSecond = waveFormat.BlockAlignment * waveFormat.SamplesPerSecond;
            return waveFormat;
        }

        /// <summary>
        /// Only flags the holder to stop once its queued data has played; returns true whether or
        /// not the id is known.
        /// </summary>
        public static bool EndAudioStream(AudioID aid)
        {            
            lock (lockObj)
            {
                if (hash.ContainsKey(aid))
                {
                    DSAudioHolder holder = hash.GetValue(aid);

                    holder.EndAudioWhenFinished(); // need to lock it here so that the audio holder doesn't get destroyed before.. maybe not though because this is just flagging it to stop..
                }
            }            
            return true;
        }        

        /// <summary>
        /// Relays the stop notification of any holder to subscribers with that holder's id and
        /// device.
        /// </summary>
        static void DSAudioHolder_OnAudioStopped(DSAudioHolder holder)
        {
            if (OnAudioStreamFinishedPlaying != null)
            {
                OnAudioStreamFinishedPlaying(holder.AudioId, holder.DeviceInfo);
            }
        }        
    }
}
