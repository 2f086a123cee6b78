/*
 * Parses a configuration-get response into a result code, an error parameter ID and a list of
 * parameter pairs, then sorts the recognized pairs into a ConfigGetData of typed settings. The
 * class is tagged with CONFIG_GET_RESPONSE_ID and acts as its own parser. unserialize builds and
 * returns a new instance rather than filling the one it is called on. Serializing is not
 * supported.
 */
using System;
using System.Collections.Generic;

namespace BradeTra.Payload
{       
    /// <summary>
    /// Typed settings taken from parameter pairs; the event-keyed maps use an EventWithIndex built
    /// from the full parameter ID, and the tracking maps use only the secondary ID.
    /// </summary>
    public class ConfigGetData
    {
        public uint ConfigVersion;
        public uint ConfigUpdateCount;
        public uint BundleTimerSecs;
        public Dictionary<EventWithIndex,bool> EventEnabled;
        public Dictionary<EventWithIndex,uint> PeriodicTimeIntervalSeconds;
        public Dictionary<uint,uint> TrackingTimeIntervalSeconds;
        public Dictionary<uint,uint> TrackingLengthSeconds;
        public ConfigGetData ()
        {
            ConfigVersion = 0;
            ConfigUpdateCount = 0;
            EventEnabled = new Dictionary<EventWithIndex,bool> ();
            PeriodicTimeIntervalSeconds = new Dictionary<EventWithIndex,uint> ();
            TrackingTimeIntervalSeconds = new Dictionary<uint,uint> ();
            TrackingLengthSeconds = new Dictionary<uint,uint> ();
        }
    }
    [ProtocolPacket(PacketID.CONFIG_GET_RESPONSE_ID)]
    public class ConfigurationGetResponse : IParser, ISerializer
    { 
        #region Client data
        ConfigGetData appData;
        ConfigGetResultCode resultCode;
        ParamID errorParameterID;
        List<ParameterPair> parameterPairs;
        #endregion

        public ConfigGetResultCode ResultCode
        {
            get { return resultCode; }
            set { resultCode = value; }
        }

        public ParamID ErrorParameterID
        {
            get { return errorParameterID; }
            set { errorParameterID = value; }
        }

        public List<ParameterPair> ParameterPairs
        {
            get { return parameterPairs; }
            set { parameterPairs = value; }
        }

        /// <summary>
        /// Until parsed, ResultCode reads UNKNOWN_ERROR and the pair list is empty.
        /// </summary>
        public ConfigurationGetResponse()
        {
            ResultCode = ConfigGetResultCode.UNKNOWN_ERROR;
            ErrorParameterID = new ParamID(0, 0);
            ParameterPairs = new List<ParameterPair>();
            appData = new ConfigGetData();
        }

        #region Parser
        public object unserialize(byte[] bytes, uint offset, uint length)
        {
            // Only an empty slice is rejected here; input too short for later fields is left to
            // the ParamID and ParameterPair parsing.
            if (length == 0) throw new SpriteProtocolException("Not enough bytes to parse"); 
            
            
            ConfigurationGetResponse grp = new ConfigurationGetResponse();
            // Wire layout: one result-code byte, then an ErrorParameterID of variable size, then
            // parameter pairs until the array ends.
            grp.ResultCode = (ConfigGetResultCode)bytes[offset];
            offset++;
            length--;
            
            grp.ErrorParameterID = ParamID.Parse(bytes, offset, length);
            offset += grp.ErrorParameterID.TotalBytes;
            length -= grp.ErrorParameterID.TotalBytes;

            ParameterPair parameter;
            // The do-while tries at least one pair and tests against bytes.Length rather than
            // offset plus length, so it reads to the end of the whole array; ParsePacket passes a
            // slice that already ends there.
            do
            {
                parameter = ParameterPair.Parse(bytes, offset, length);
                offset += parameter.TotalBytes;
                length -= parameter.TotalBytes;
                
                grp.ParameterPairs.Add(parameter);
            } while (offset < bytes.Length);

            // This second pass maps known primary IDs to typed fields, and pairs with other IDs
            // stay only in ParameterPairs. A pair whose class differs from the expected cast
            // throws InvalidCastException.
            foreach (ParameterPair pair in grp.ParameterPairs)
            {
                parameter = pair;
                switch(parameter.ParameterID.PrimaryID)
                {
                    case ParamID.BundleTimer:
                        ParamPairInt timerpair = (ParamPairInt)parameter;
                        grp.appData.BundleTimerSecs = timerpair.Value;
                        break;
                    case ParamID.ConfigVersion:
                        ParamPairInt versionpair = (ParamPairInt)parameter;
                        grp.appData.ConfigVersion = versionpair.Value;
                        break;
                    case ParamID.ConfigurationUpdateCount:
                        ParamPairInt countpair = (ParamPairInt)parameter;
                        grp.appData.ConfigUpdateCount = countpair.Value;
                        break;
                    case ParamID.EventEnabled:
                        ParamPairBool boolpair = (ParamPairBool)parameter;
                        // Dictionary.Add throws ArgumentException if an equal key is already
                        // present, so a repeated parameter fails the whole parse.
                        grp.appData.EventEnabled.Add(
                            new EventWithIndex(parameter.ParameterID),
                            boolpair.Value);
                        break;
                    case ParamID.PeriodicTimeInterval:
                        ParamPairInt intervalpair = (ParamPairInt)parameter;
                        grp.appData.PeriodicTimeIntervalSeconds.Add(
                            new EventWithIndex(parameter.ParameterID),
                            intervalpair.Value);
                        break;
                    case ParamID.TrackingTimeInterval:
                        ParamPairInt tpair = (ParamPairInt)parameter;
                        // Keyed by SecondaryID alone, so two tracking-interval pairs with the same
                        // secondary ID throw.
                        grp.appData.TrackingTimeIntervalSeconds.Add(
                            parameter.ParameterID.SecondaryID,
                            tpair.Value);
                        break;
                    case ParamID.TrackingLength:
                        ParamPairInt tlpair = (ParamPairInt)parameter;
                        grp.appData.TrackingLengthSeconds.Add(
                            parameter.ParameterID.SecondaryID,
                            tlpair.Value);
                        break;
                }                
            }            
            
            return grp;                      
        }
        #endregion

        #region Serializer
        public byte[] serialize(object obj)
        {
            // Always throws NotSupportedException, so CreatePacketFrom cannot build this message
            // type.
            throw new NotSupportedException ();
        }
	#endregion
	}
}
