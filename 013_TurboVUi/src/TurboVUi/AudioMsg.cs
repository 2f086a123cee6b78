/*
 * Defines the audio messages: a request to send audio, its reply with a success flag and sample
 * rate, three stream message types (begin, data and end) that each carry an AudioID, and a call
 * statistics record. The three stream types implement AudioOnlyClientModeMessage, and every class
 * only stores the values it is given.
 */
using mototrbo_lib;

namespace TurboVUi
{
    public class RequestToSendAudioMsg
    {
        public AUDIO_DIRECTION audioDir;
        public User user;
        public AudioID audioId;
        public RequestToSendAudioMsg() {}
        /// <summary>
        /// Parameters map in order to audioDir, user and audioId, and nothing is checked.
        /// </summary>
        public RequestToSendAudioMsg(AUDIO_DIRECTION dir, User user,AudioID audioId)
        {
            this.audioDir = dir;
            this.user = user;
            this.audioId = audioId;
        }
    }
    public class RequestToSendAudioReplyMsg
    {
        public bool success;//yes or no
        /// <summary>
        /// sampleRate is a ushort, so it holds 0 to 65535.
        /// </summary>
        public ushort sampleRate;
        public AUDIO_DIRECTION audioDir;
        public User toUser;
        public AudioID audioId;
        public RequestToSendAudioReplyMsg() { }
        public RequestToSendAudioReplyMsg(bool success,ushort sampleRate,AUDIO_DIRECTION audioDir,User toUser,AudioID audioId)
        {
            this.success = success;
            this.sampleRate = sampleRate;
            this.audioDir = audioDir;
            this.toUser = toUser;
            this.audioId = audioId;
        }
    }



    public class AudioStreamBeginMsg : AudioOnlyClientModeMessage
    {
        public AudioID aid;
        public PCMAudioFormat audioFormat;
        public AudioStreamType type;
        public User toUser;
        public User fromUser;
        /// <summary>
        /// radioGroup and crossMuteId stay 0 unless a caller passes other values through the full
        /// constructor or assigns them.
        /// </summary>
        public uint radioGroup = 0;
        public byte crossMuteId = 0;
        public AudioStreamBeginMsg() { }
        public AudioStreamBeginMsg(AudioID aid, PCMAudioFormat format, AudioStreamType type, User toUser,User fromUser, uint radioGroup, byte crossMuteId)
        {
            this.aid = aid;
            this.audioFormat = format;
            this.type = type;
            this.toUser = toUser;
            this.fromUser = fromUser;
            this.radioGroup = radioGroup;
            this.crossMuteId = crossMuteId;
        }
    }

    public class AudioStreamDataMsg : AudioOnlyClientModeMessage
    {
        public AudioID aid;
        /// <summary>
        /// idx is a ushort, so it holds 0 to 65535. Nothing here assigns or checks it beyond
        /// storing the given value.
        /// </summary>
        public ushort idx;
        public byte[] data;
        public AudioStreamDataMsg() { }
        public AudioStreamDataMsg(AudioID aid, ushort idx, byte[] data)
        {
            this.aid = aid;
            this.idx = idx;
            this.data = data;
        }
    }


    public class AudioStreamEndMsg : AudioOnlyClientModeMessage
    {
        public AudioID aid;
        public AudioStreamEndMsg() { }
        public AudioStreamEndMsg(AudioID aid)
        {
            this.aid = aid;
        }
    }

    /// <summary>
    /// No constructor is declared. Every string starts empty, both arrays start empty and
    /// timeForRadioKeyUp starts 0, so no field is null until a caller assigns null.
    /// </summary>
    public class CallStatsMsg
    {
        public string computerName = "";
        public string computerUser = "";
        public string loginUser = "";
        public string[] Ip = new string[0];
        public string Mac = "";
        public ushort timeForRadioKeyUp = 0;
        public ushort[] packetRxTimeList = new ushort[0];
    }

}
