/*
 * Tracks incoming audio streams by AudioID, optionally records each to a GSM 6.10 WAV file, and
 * retires streams that go quiet. BeginAudio creates or re-enables a PlayerData entry,
 * AddToPlaybackStream feeds its packets to AudioOutputProcessing and the file, and EndAudio closes
 * it, all sharing the dictionary under lock(this). A System.Timers.Timer sweeps the dictionary
 * every 10 seconds. It ends enabled streams that have had no data for 5 seconds and removes
 * disabled ones after 60 seconds. Audio properties come from the OnSetAudioProperties handler,
 * which callers may re-run for every stream with AdjustAllAudioStreamData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Timers;
using FileLogLib;
using AudioCodecManager;
using NAudio.Wave;
using TurboVUi;

namespace TurboVUiAudioLib
{
  public class TurboVUiAudioManager
  {
    public event OnSetAudioPropertiesDel OnSetAudioProperties = null;
    public string AudioLogPath = "";
    private Dictionary<AudioID, PlayerData> hash = new Dictionary<AudioID, PlayerData>();
    private System.Timers.Timer timer;
    private bool SaveAudioToFile = false;
    private bool Debug = false;

    /// <summary>
    /// Starts the 10-second sweep immediately. A silent stream is therefore closed somewhere
    /// between 5 and 15 seconds after its last packet, depending on when the next tick falls.
    /// </summary>
    public TurboVUiAudioManager(bool SaveAudioToFile)
    {
      this.SaveAudioToFile = SaveAudioToFile;
      timer = new System.Timers.Timer(10000);
      timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
      timer.Start();
    }

    /// <summary>
    /// Finds an enabled stream from the same source MAC and stream id but a different user id. It
    /// returns the stored PlayerData itself, so BeginAudio's changes apply to the live stream.
    /// </summary>
    private PlayerData GetCopyOfPreviousAudioStream(AudioID aid)
    {
      lock (this)
      {
        foreach (AudioID key in hash.Keys)
        {
          if (key.SourceMAC == aid.SourceMAC &&
            key.SourceStreamId == aid.SourceStreamId &&
            key.SourceUserId != aid.SourceUserId &&
            hash[key].enabled)
          {
            return hash[key];
          }
        }
      }
      return null;
    }

    /// <summary>
    /// A matching stream from another user id does not start a new stream. It can only take over
    /// the existing one's priority, volumes and object, and only when its computed priority value
    /// is smaller. Otherwise the entry is created or re-enabled, and a second BeginAudio on an
    /// enabled entry is logged and ignored.
    /// </summary>
    public void BeginAudio(AudioID aid, PCMAudioFormat audioFormat,
      bool playAudio, object objdata,
      uint crossMuteId, uint fromRadioId, bool isIntercom)
    {
      try
      {
        PlayerData prevPlayer = GetCopyOfPreviousAudioStream(aid);
        if (prevPlayer != null)
        {
          // This throwaway PlayerData only carries the handler's priority and volumes for the
          // comparison below.
          PlayerData newPlayer = new PlayerData();
          if (OnSetAudioProperties != null)
            OnSetAudioProperties(newPlayer);
          if (newPlayer.priority < prevPlayer.priority)
          {
            prevPlayer.priority = newPlayer.priority;
            prevPlayer.leftVol = newPlayer.leftVol;
            prevPlayer.rightVol = newPlayer.rightVol;
            prevPlayer.obj = objdata;
          }
          return;
        }

        // Entries ended by EndAudio or the sweep stay in the dictionary disabled, so the same
        // AudioID can be restarted here until the sweep removes it.
        PlayerData player = GetPlayerData(aid, true);
        if (player != null &&
            player.enabled == false)
        {
          if (Debug) Console.WriteLine("Start: {0}", aid);
          player.enabled = true;
          player.playAudio = playAudio;
          player.audioFormat = audioFormat;
          player.totalBytes = 0;
          // Starts at -1 so that packet number 0 passes the greater-than check in
          // AddToPlaybackStream.
          player.lastDataPacket = -1;
          player.obj = objdata;
          player.pcCrossMuteId = crossMuteId;
          player.fromRadioId = fromRadioId;
          player.isIntercom = isIntercom;
          if (OnSetAudioProperties != null)
            OnSetAudioProperties(player);

          if (SaveAudioToFile &&
             AudioLogPath != "")
          {
            if (Directory.Exists(AudioLogPath))
            {
              try
              {
                string fileName = AudioLogPath + "/" + aid.ToString() + ".wav";

                // Describes the input as mono PCM. For 8000 Hz 16-bit this gives nBlockAlign
                // 1*16/8 = 2 and nAvgBytesPerSec 2*8000 = 16000.
                ACM_Native.WaveFormatEx wave = new ACM_Native.WaveFormatEx();
                wave.wFormatTag = 1;
                wave.nSamplesPerSec = audioFormat.sampleRate;
                wave.wBitsPerSample = (Int16)audioFormat.bitsPerSample;
                wave.nChannels = (Int16)1;
                wave.nBlockAlign = (Int16)(wave.nChannels * wave.wBitsPerSample / 8);
                wave.nAvgBytesPerSec = (Int32)wave.nBlockAlign * wave.nSamplesPerSec;

                // The ACM picks a GSM 6.10 format compatible with the PCM input. This suggested
                // format is both the converter's target and the WAV file's format.
                ACM_Native.WaveFormatEx sourceFormat = AudioCodecManager.ACM.FormatSuggest(wave, (ushort)ACM_Native.WAVE_FORMAT.GSM610);

                WaveFormat sourceType = new WaveFormat(wave.nSamplesPerSec, wave.wBitsPerSample, wave.nChannels);
                // NAudio builds its GSM 6.10 format from the suggested one, which carries the 320
                // samples per block.
                Gsm610WaveFormat destFormat;
                unsafe
                {
                  destFormat = (Gsm610WaveFormat)WaveFormat.MarshalFromPtr((IntPtr)(&sourceFormat));
                }

                player.PcmToGsmStream = new ACMConvertStream(wave, sourceFormat);
                player.audioFile = new WaveFileWriter(fileName, destFormat);
              }
              catch (Exception e)
              {
                // On failure, the stream still starts, just without a file.
                FileLog.Error(e.ToString());
              }
            }
            else
            {
              FileLog.Error("Directory does not exist: " + AudioLogPath);
            }
          }
        }
        else
        {
          FileLog.Error("VOIP_AudioManager.BeginAudio(): AudioId already in use.  " + aid);
        }
      }
      catch (Exception e)
      {
        FileLog.Error(e.ToString());
      }
    }

    /// <summary>
    /// Packets whose number is not above lastDataPacket are dropped. lastDataPacket only advances
    /// when playAudio is set, so without playback every packet after BeginAudio passes. Each
    /// accepted packet restarts the idle stopwatch that the sweep checks.
    /// </summary>
    public void AddToPlaybackStream(AudioID aid, byte[] buff, int pNum)
    {
      PlayerData player = GetPlayerData(aid);
      if (player != null &&
          player.enabled)
      {
        if (pNum > player.lastDataPacket)
        {
          player.lastSeenData.Reset();
          player.lastSeenData.Start();
          player.totalBytes += buff.Length;

          if (player.playAudio)
          {
            short[] pcmData = new short[buff.Length / 2];
            // Reinterprets the byte buffer as 16-bit samples, two bytes per sample.
            Buffer.BlockCopy(buff, 0, pcmData, 0, buff.Length);

            player.lastDataPacket = pNum;
            AudioOutputProcessing.AddAudioData(aid, pcmData, pNum, player.playDeviceId,
              player.leftVol, player.rightVol);
          }

          if (SaveAudioToFile)
          {
            try
            {
              if (player.audioFile != null)
              {
                if (player.PcmToGsmStream != null)
                {
                  // The converter may return nothing until it has buffered a full GSM block, so
                  // only non-empty results are written.
                  byte[] result = player.PcmToGsmStream.ConvertData(buff);
                  if (result != null && result.Length > 0)
                  {
                    player.audioFile.Write(result, 0, result.Length);
                  }
                }
                else
                {
                  // Without a converter, the raw PCM bytes are written.
                  player.audioFile.Write(buff, 0, buff.Length);
                }
              }
            }
            catch { }
          }
        }
      }
    }

    /// <summary>
    /// Disables and releases the converter and file but keeps the entry, so the properties and the
    /// byte count stay readable. It returns false only for an unknown AudioID.
    /// </summary>
    public Boolean EndAudio(AudioID aid)
    {
      PlayerData player = GetPlayerData(aid);
      if (player != null)
      {
        player.enabled = false;
        if (Debug) Console.WriteLine("Stop: {0}", aid);

        try
        {
          if (player.PcmToGsmStream != null)
          {
            player.PcmToGsmStream.Dispose();
            player.PcmToGsmStream = null;
          }
        }
        catch(Exception e) { }

        try
        {
          if (player.audioFile != null)
          {
            player.audioFile.Flush();
            player.audioFile.Close();
            player.audioFile.Dispose();
            player.audioFile = null;
          }
        }
        catch(Exception e) { }

        AudioOutputProcessing.EndAudioStream(aid);
        return true;
      }

      return false;
    }

    /// <summary>
    /// Works on a snapshot so the handler runs outside the lock. Disabled entries are included.
    /// </summary>
    public void AdjustAllAudioStreamData()
    {
      PlayerData[] players = GetAllPlayers();

      for (Int32 i = 0; i < players.Length; ++i)
      {
        PlayerData player = players[i];
        if (OnSetAudioProperties != null)
          OnSetAudioProperties(player);
      }
    }

    /// <summary>
    /// Milliseconds = 1000 * totalBytes / bytes per sample / sampleRate, for example 32000 bytes of
    /// 16-bit 8000 Hz audio gives 32000000 / 2 / 8000 = 2000 ms. Any exception goes to debug output
    /// and a zero TimeSpan is returned.
    /// </summary>
    public TimeSpan GetAudioLength(AudioID aid)
    {
      try
      {
        PlayerData player = GetPlayerData(aid);
        if (player != null)
        {
          if (player.audioFormat != null)
          {
            Int32 audioLenMs = (Int32)((1000 * player.totalBytes) / (player.audioFormat.bitsPerSample / 8) / (long)player.audioFormat.sampleRate);
            return new TimeSpan(0, 0, 0, 0, audioLenMs);
          }
        }
      }
      catch(Exception e)
      {
        System.Diagnostics.Debug.WriteLine(e.Message);
      }

      return new TimeSpan();
    }

    public PCMAudioFormat GetAudioFormat(AudioID aid)
    {
      PlayerData player = GetPlayerData(aid);
      if (player != null)
      {
        return player.audioFormat;
      }
      return null;
    }

    /// <summary>
    /// Unlike GetProperty, this creates the entry if it does not exist yet, so properties can be
    /// set before BeginAudio.
    /// </summary>
    public void SetProperty<T>(AudioID aid, string key, T value)
    {
      PlayerData player = GetPlayerData(aid, true);
      if (player != null)
      {
        lock (player.properties)
        {
          player.properties[key] = value;
        }
      }
    }

    /// <summary>
    /// Returns default(T) when the stream or key is missing or the stored value is not a T.
    /// </summary>
    public T GetProperty<T>(AudioID aid, string key)
    {
      PlayerData player = GetPlayerData(aid);
      if (player != null)
      {
        lock (player.properties)
        {
          if (player.properties.ContainsKey(key))
          {
            Object o = player.properties[key];
            if (o is T)
            {
              return (T)o;
            }
          }
        }
      }

      return default(T);
    }


    private PlayerData GetPlayerData(AudioID aid)
    {
      return GetPlayerData(aid, false);
    }

    /// <summary>
    /// A null aid always yields null. A new entry's stopwatch starts at creation, so an entry that
    /// never receives data is still aged by the sweep.
    /// </summary>
    private PlayerData GetPlayerData(AudioID aid, Boolean createIfNotExists)
    {
      lock (this)
      {
        if (aid != null)
        {
          if (hash.ContainsKey(aid))
          {
            return hash[aid];
          }
          else if (createIfNotExists)
          {
            hash[aid] = new PlayerData();
            hash[aid].lastSeenData.Reset();
            hash[aid].lastSeenData.Start();
            return hash[aid];
          }
        }
      }

      return null;
    }

    private PlayerData[] GetAllPlayers()
    {
      List<PlayerData> all = new List<PlayerData>();
      lock (this)
      {
        foreach (PlayerData player in hash.Values)
        {
          all.Add(player);
        }
      }
      return all.ToArray();
    }

    private void timer_Elapsed(object sender, ElapsedEventArgs e)
    {
      try
      {
        // Keys are only collected while enumerating. Removing from a Dictionary during enumeration
        // of its keys throws, so removal happens afterwards.
        List<AudioID> closeList = new List<AudioID>();
        List<AudioID> removeList = new List<AudioID>();

        lock (this)
        {
          foreach (AudioID aid in hash.Keys)
          {
            PlayerData p = hash[aid];
            TimeSpan lastSeen = p.lastSeenData.Elapsed;

            if (p.enabled == true &&
                lastSeen.TotalSeconds >= 5)
            {
              closeList.Add(aid);
            }
            else if (p.enabled == false &&
                lastSeen.TotalSeconds >= 60)
            {
              removeList.Add(aid);
            }
            else if (lastSeen.Seconds < 0)
            {
              removeList.Add(aid);
            }
          }
        }

        foreach (AudioID aid in closeList)
        {
          EndAudio(aid);
        }

        foreach (AudioID aid in removeList)
        {
          // Calling EndAudio again on an already disabled entry repeats the release steps and
          // notifies AudioOutputProcessing before the entry is dropped.
          EndAudio(aid);

          lock (this)
          {
            hash.Remove(aid);
          }
        }
      }
      catch (Exception ee)
      {
        FileLog.Error("VOIP_AudioManager.CheckAudio \n" + ee.ToString());
      }
    }
  }
}
