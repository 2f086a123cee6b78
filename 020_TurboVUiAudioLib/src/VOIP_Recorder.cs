/*
 * Captures mono PCM from a DirectSound device, removes DC offset and delivers each filtered buffer
 * through OnRecordNewData with a per-recording packet number. StartRecording stops any current
 * recording and opens a DSRecorder if needed. StopRecording ends the recording at once or after
 * RecordOvertimeMs through a timer. ForceStop performs the stop, and UpdateState raises
 * OnRecorderStateChange only on actual IDLE/RECORDING transitions. With keepMicOpen the capture
 * device stays open between recordings and is reopened only if it has delivered nothing for over
 * 10 seconds.
 */
using System;
using System.Collections.Generic;

using System.Threading;
using SlimDX.Multimedia;
using SlimDirectSoundAudio;
using TurboVUi;
using System.Diagnostics;
using FileLogLib;
using DSPUtility.Filters;

namespace TurboVUiAudioLib
{
  public class TurboVUiRecorder : IDisposable
  {
    private delegate void StartRecordingDel(AudioID aid);

    public int RecordOvertimeMs { get; set; }
    public PCMAudioFormat AudioFormat { get; private set; }
    public Boolean IsRecording { get; private set; }
    public event OnRecordNewDataDel OnRecordNewData = null;
    public RECORDERSTATE state { get; private set; }
    public event OnRecorderStateChangeDel OnRecorderStateChange = null;

    public AudioID aid { get; private set; }

    public Boolean LogDebug = false;
    private Int32 packetCounter = 0;
    
    private Timer stopTimer = null;

    private ManualResetEvent dataEvent = new ManualResetEvent(false);
    private DSRecorder waveInRecorder;

    private Boolean keepMicOpen = false;
    private Boolean gotLastPacket = false;
    private DateTime lastPacketRx = DateTime.MinValue;

    private AudioFilterCollection filterCollection = new AudioFilterCollection();

    /// <summary>
    /// Throws for a null format or a negative bufferSize. The DC-offset filter is built for the
    /// format's sample rate.
    /// </summary>
    public TurboVUiRecorder(PCMAudioFormat audioFormat, int bufferSize, bool keepMicOpen)
    {
      if (audioFormat == null)
      {
        throw new ArgumentNullException("AudioFormat cannot be null.");
      }
      else if (bufferSize < 0)
      {
        throw new ArgumentOutOfRangeException("Buffer size cannot be negative.");
      }

      IsRecording = false;
        
      this.AudioFormat = audioFormat;
      this.IsRecording = false;
      this.state = RECORDERSTATE.IDLE;
      this.RecordOvertimeMs = 0;
      this.keepMicOpen = keepMicOpen;
      this.DeviceId = new SlimDX.DirectSound.DeviceInformation();

      filterCollection.Add(new DCOffsetRemoveFilter((int)audioFormat.sampleRate));
    }

    ~TurboVUiRecorder()
    {
      this.Dispose();
    }

    public void Dispose()
    {
      GC.SuppressFinalize(this);
      ForceStop();
      DisposeRecorder();
    }

    public static IEnumerable<SlimDX.DirectSound.DeviceInformation> GetDevices()
    {
      return SlimDX.DirectSound.DirectSoundCapture.GetDevices();
    }

    public Int32 UID { get; set; }
    public SlimDX.DirectSound.DeviceInformation DeviceId { get; set; }

    /// <summary>
    /// A null aid is ignored. The ForceStop call at the start can raise an IDLE state event before
    /// the RECORDING event raised at the end.
    /// </summary>
    public void StartRecording(AudioID aid)
    {
      if (aid == null)
      {
        return;
      }

      lock (this)
      {
        try
        {
          ForceStop();
          // A kept-open device that has produced no data for more than 10 seconds is disposed, so
          // the check below opens a fresh one.
          if (keepMicOpen &&
              waveInRecorder != null &&
              DateTime.Now.Subtract(lastPacketRx).TotalSeconds > 10)
          {
            FileLog.Error("StartRecording_Internal: No data returned. Resetting mic");
            DisposeRecorder();
          }

          IsRecording = true;
          gotLastPacket = false;
          packetCounter = 0;
          this.aid = aid;

          // Clears filter state so the previous recording's signal does not affect the new one.
          filterCollection.ResetFilters();

          if (waveInRecorder == null || !keepMicOpen)
          {
            WaveFormat inputFormat = new WaveFormat();
            inputFormat.FormatTag = WaveFormatTag.Pcm;
            inputFormat.SamplesPerSecond = (int)AudioFormat.sampleRate;
            inputFormat.BitsPerSample = (short)AudioFormat.bitsPerSample;
            inputFormat.Channels = (short)1;
            // For 8000 Hz 16-bit mono, BlockAlignment is 2 and AverageBytesPerSecond 16000, so
            // each 200 ms buffer covers 3200 bytes.
            inputFormat.BlockAlignment = (short)(inputFormat.BitsPerSample / 8 * inputFormat.Channels);
            inputFormat.AverageBytesPerSecond = inputFormat.SamplesPerSecond * inputFormat.BlockAlignment;

            waveInRecorder = new DSRecorder(DeviceId, inputFormat,
              3//BUFFERS
              , TimeSpan.FromMilliseconds(200)//MS
              , ThreadPoolNotificationManager.Instance);

            waveInRecorder.OnRecordData += new OnRecordDataDel(waveInRecorder_OnRecordData);

            if (LogDebug)
            {
              FileLog.Debug("VOIP_Recorder.StartRecording()" );
            }

            dataEvent.Reset();
            waveInRecorder.Start();
          }
        }
        catch (Exception ee)
        {
          FileLog.Error("VOIP_Recorder.StartRecording: " + ee.ToString());
          DisposeRecorder();
          // The recorder is disposed before rethrowing, so the next StartRecording opens a new
          // device.
          throw ee;
        }

        dataEvent.Reset();
      }

      UpdateState();
    }

    /// <summary>
    /// Runs for every captured buffer, and lastPacketRx records it for the 10-second check. With
    /// keepMicOpen, after IsRecording goes false exactly one further buffer is still delivered
    /// (marked by gotLastPacket) and later ones are dropped. Without keepMicOpen, buffers pass
    /// until the recorder is disposed.
    /// </summary>
    void waveInRecorder_OnRecordData(byte[] data)
    {
      lastPacketRx = DateTime.Now;

      if (keepMicOpen &&
         (!keepMicOpen || (!IsRecording && gotLastPacket)))
      {
        // prerecording is on, and we get an extra packet of data: ignore
      }
      else
      {
        if (IsRecording == false &&
            gotLastPacket == false)
        {
          gotLastPacket = true;
        }

        if (data.Length > 0)
        {
          dataEvent.Set();

          byte[] filteredData = filterCollection.ApplyFilters(data, (int)AudioFormat.bitsPerSample);

          if (filteredData.Length > 0)
          {
            if (OnRecordNewData != null)
              OnRecordNewData(this, aid, filteredData, packetCounter);

            // Counts only buffers that were delivered, so packet numbers stay consecutive from 0
            // within a recording.
            packetCounter++;
          }
        }
      }
    }

    public void StopRecording()
    {
      if (RecordOvertimeMs > 0)
      {
        lock (this)
        {
          DestroyStopTimer();

          // The callback destroys the timer on its first run, so ForceStop happens once,
          // RecordOvertimeMs later. A new StopRecording replaces any pending timer.
          stopTimer = new Timer(new TimerCallback(StopTimerCallback), null,
            RecordOvertimeMs, RecordOvertimeMs);
        }
      }
      else
      {
        DestroyStopTimer();
        StopTimerCallback(null);
      }
    }

    private void StopTimerCallback(Object state)
    {
      DestroyStopTimer();
      ForceStop();
    }

    private void DestroyStopTimer()
    {
      lock (this)
      {
        if (stopTimer != null)
        {
          stopTimer.Dispose();
          stopTimer = null;
        }
      }
    }

    /// <summary>
    /// Stops immediately, cancelling any pending overtime timer. The device is released only when
    /// keepMicOpen is off.
    /// </summary>
    public void ForceStop()
    {
      if (LogDebug)
      {
        FileLog.Debug("VOIP_Recorder.ForceStop()");
      }

      dataEvent.Set();
      DestroyStopTimer();

      IsRecording = false;

      try
      {
        if (!keepMicOpen)
        {
          DisposeRecorder();
        }
      }
      catch (Exception ee)
      {
        FileLog.Error("ForceStop: " + ee.ToString());
      }

      UpdateState();
    }

    private void DisposeRecorder()
    {
      lock (this)
      {
        try
        {
          if (waveInRecorder != null)
          {
            waveInRecorder.OnRecordData -= waveInRecorder_OnRecordData;
            waveInRecorder.Dispose();
          }
        }
        catch (Exception ee)
        {
          FileLog.Error("DisposeRecorder: " + ee.ToString());
        }

        waveInRecorder = null;
      }
    }

    /// <summary>
    /// Events fire only when state actually changes, so repeated calls raise nothing.
    /// </summary>
    public void UpdateState()
    {
      if (IsRecording == true &&
          state != RECORDERSTATE.RECORDING)
      {
        state = RECORDERSTATE.RECORDING;
        if (OnRecorderStateChange != null)
          OnRecorderStateChange(state, aid);
      }

      if (IsRecording == false &&
          state != RECORDERSTATE.IDLE)
      {
        state = RECORDERSTATE.IDLE;
        if (OnRecorderStateChange != null)
          OnRecorderStateChange(state, aid);
      }
    }
  }

  public class DeviceInfo
  {
    public DeviceInfo()
    {
      this.Name = "";
      this.WinMMId = -1;
      this.DirectSoundId = new SlimDX.DirectSound.DeviceInformation();
    }

    public String Name { get; set; }
    public Int32 WinMMId { get; set; }
    public SlimDX.DirectSound.DeviceInformation DirectSoundId { get; set; }
  }
}
