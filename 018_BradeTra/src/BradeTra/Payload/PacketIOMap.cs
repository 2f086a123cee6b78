/*
 * Registry that pairs each payload type with a numeric id, a parser and a serializer.
 * AddPacketHandlers fills three dictionaries at once. Outgoing objects are looked up by their
 * exact runtime type, so base types don't match, and incoming data is looked up by id.
 */
using System;
using System.Collections.Generic;

namespace BradeTra.Payload {
    public class PacketIOMap {

        private readonly Dictionary<Type, ISerializer> serializers;
        private readonly Dictionary<Type, int> serializerIDMap;
        private readonly Dictionary<int, IParser> parsers;

        public PacketIOMap() {            
            serializers = new Dictionary<Type, ISerializer>();
            serializerIDMap = new Dictionary<Type, int>();
            parsers = new Dictionary<int, IParser>();
        }

        /// <summary>
        /// Unlike GetParserFor and GetSerializerFor, an unregistered type throws here instead of
        /// returning null.
        /// </summary>
        public int GetIDFor(Object obj) {
            Type type = obj.GetType();
            if(serializerIDMap.ContainsKey(type)) {
                return serializerIDMap[type];
            } else
                throw new ArgumentException("No type id for " + type);
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate key. A repeated id fails before
        /// anything is stored, but a repeated type fails after its parser was already added.
        /// </summary>
        public void AddPacketHandlers(Type type, int id, IParser parser, ISerializer serializer)
        {
            parsers.Add(id, parser);
            serializerIDMap.Add(type, id);
            serializers.Add(type, serializer);
        }

        public IParser GetParserFor(int id) 
        {
            IParser parser = null;            
            if (parsers.ContainsKey(id))
            {
                parser = parsers[id];
            }
            return parser;                
        }

        public ISerializer GetSerializerFor(Object obj) 
        {
            ISerializer serializer = null;
            Type type = obj.GetType();
            if (serializers.ContainsKey(type))
            {
                serializer = serializers[type];
            }
            return serializer;
        }
             
    }
}
