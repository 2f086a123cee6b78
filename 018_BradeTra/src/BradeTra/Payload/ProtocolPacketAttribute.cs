/*
 * Tags payload classes with a numeric protocol ID and builds a PacketIOMap from them.
 * CreatePacketIOMap passes a fixed list of payload types to addToMap. For each type that carries
 * the attribute, addToMap creates one instance and registers it as both the parser and the
 * serializer under that ID. GetPacketIOMapForNamespace does the same for every type found in one
 * namespace of an assembly. Types without the attribute are skipped without error.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace BradeTra.Payload
{
	public class ProtocolPacketAttribute : Attribute
	{
		public int ID { get; private set; }
		public ProtocolPacketAttribute(int id)
		{
			ID = id;
		}
	}

	public static class AssemblyProtocolBuilder
	{
		public static PacketIOMap CreatePacketIOMap()
		{
			PacketIOMap map = new PacketIOMap();
			
			addToMap(map, typeof(BradeTra.Payload.AutonomousReport));
            addToMap(map, typeof(BradeTra.Payload.ConfigurationGet));
            addToMap(map, typeof(BradeTra.Payload.ConfigurationGetResponse));
            addToMap(map, typeof(BradeTra.Payload.ConfigurationSet));
            addToMap(map, typeof(BradeTra.Payload.ImmediateRequest));
            addToMap(map, typeof(BradeTra.Payload.LogRetrievalReport));
            addToMap(map, typeof(BradeTra.Payload.LogRetrievalRequest));
            addToMap(map, typeof(BradeTra.Payload.ReportAck));
			
			return map;
		}

		static void addToMap(PacketIOMap map, Type type)
		{
			// Passing false ignores attributes declared on base classes, and only the first
			// attribute found supplies the ID.
			object[] attributes = type.GetCustomAttributes(typeof(ProtocolPacketAttribute), false);

			if (attributes != null && attributes.Length > 0)
			{
				ProtocolPacketAttribute attr = (ProtocolPacketAttribute)attributes[0];
				// CreateInstance needs a public parameterless constructor. Because the single
				// object is cast to both interfaces, the type must implement IParser and
				// ISerializer or the cast throws.
				object ieInstance = System.Activator.CreateInstance(type);
				map.AddPacketHandlers(type, attr.ID, (IParser)ieInstance, (ISerializer)ieInstance);
			}
		}

		static PacketIOMap GetPacketIOMapForNamespace(Assembly assembly, string nameSpace)
		{
			PacketIOMap map = new PacketIOMap();
			List<Type> knownTypes = GetTypesInNamespace(assembly, nameSpace);
			foreach (Type t in knownTypes)
			{
				object[] attributes = t.GetCustomAttributes(typeof(ProtocolPacketAttribute), false);
				if (attributes != null && attributes.Length > 0)
				{
					ProtocolPacketAttribute attr = (ProtocolPacketAttribute)attributes[0];
					object ieInstance = System.Activator.CreateInstance(t);
					map.AddPacketHandlers(t, attr.ID, (IParser)ieInstance, (ISerializer)ieInstance);
				}
			}
			return map;
		}

		static List<Type> GetTypesInNamespace(Assembly assembly, string nameSpace)
		{
			Type[] types = assembly.GetTypes();
			List<Type> toReturn = new List<Type>();

			foreach (Type t in types)
			{
				// The match is exact and case-sensitive, so a child namespace such as
				// "BradeTra.Payload.Sub" is not included for "BradeTra.Payload".
				if (string.Equals(t.Namespace, nameSpace, StringComparison.Ordinal))
				{
					toReturn.Add(t);
				}
			}

			return toReturn;
		}
	}
}
