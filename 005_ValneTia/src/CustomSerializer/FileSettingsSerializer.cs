using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;

namespace CustomSerializer
{
    /// <summary>
    /// Base of a settings object kept in a file. SaveSettings writes the public instance fields of
    /// the subclass as XML, one element per field, nested objects as their own public fields (a
    /// type with none: its private ones) and arrays and lists as item elements. LoadSettings reads
    /// them back into this object: a nested object already present is filled in place, and fields
    /// missing from the file keep their current values. Colors are kept as their ARGB value.
    /// </summary>
    public class FileSettingsSerializer
    {
        private const string ITEM = "item";
        private const string NULL = "null";

        private string filename;

        public FileSettingsSerializer()
        {
        }

        public FileSettingsSerializer(string filename)
        {
            this.filename = filename;
        }

        public void SetFilename(string filename)
        {
            this.filename = filename;
        }

        public string GetFilename()
        {
            return filename;
        }

        public void SaveSettings()
        {
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(filename, xmlSettings))
            {
                writer.WriteStartElement(GetType().Name);
                WriteFields(writer, this);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Does nothing when the file does not exist, so a first run keeps the defaults.
        /// </summary>
        public void LoadSettings()
        {
            if (!File.Exists(filename))
            {
                return;
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(filename);
            ReadFields(doc.DocumentElement, this);
        }

        /// <summary>
        /// A type that keeps its values only in private fields (no public instance field at all)
        /// saves those instead.
        /// </summary>
        static FieldInfo[] GetSavedFields(Type type)
        {
            FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
            if (fields.Length == 0)
                fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
            return fields;
        }

        static bool IsSimple(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(Color);
        }

        static Type GetItemType(Type type)
        {
            if (type.IsArray)
                return type.GetElementType();
            if (typeof(IList).IsAssignableFrom(type) && type.IsGenericType)
                return type.GetGenericArguments()[0];
            return null;
        }

        static void WriteFields(XmlWriter writer, object obj)
        {
            foreach (FieldInfo field in GetSavedFields(obj.GetType()))
            {
                WriteValue(writer, field.Name, field.FieldType, field.GetValue(obj));
            }
        }

        static void WriteValue(XmlWriter writer, string name, Type type, object value)
        {
            writer.WriteStartElement(name);
            Type itemType = GetItemType(type);
            if (value == null)
            {
                writer.WriteAttributeString(NULL, "true");
            }
            else if (IsSimple(type))
            {
                writer.WriteString(ToText(value));
            }
            else if (itemType != null)
            {
                foreach (object item in (IEnumerable)value)
                {
                    WriteValue(writer, ITEM, itemType, item);
                }
            }
            else
            {
                WriteFields(writer, value);
            }
            writer.WriteEndElement();
        }

        static string ToText(object value)
        {
            if (value is Color)
                return ((Color)value).ToArgb().ToString(CultureInfo.InvariantCulture);
            if (value is DateTime)
                return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
            if (value is float || value is double)
                return ((IFormattable)value).ToString("R", CultureInfo.InvariantCulture);
            if (value is IFormattable && !(value is Enum))
                return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            return value.ToString();
        }

        static object FromText(string text, Type type)
        {
            if (type == typeof(string))
                return text;
            if (type.IsEnum)
                return Enum.Parse(type, text);
            if (type == typeof(Color))
                return Color.FromArgb(int.Parse(text, CultureInfo.InvariantCulture));
            if (type == typeof(DateTime))
                return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (type == typeof(TimeSpan))
                return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(Guid))
                return new Guid(text);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        static void ReadFields(XmlElement element, object obj)
        {
            foreach (FieldInfo field in GetSavedFields(obj.GetType()))
            {
                XmlElement child = element[field.Name];
                if (child != null)
                {
                    field.SetValue(obj, ReadValue(child, field.FieldType, field.GetValue(obj)));
                }
            }
        }

        /// <summary>
        /// current is the value the field holds now; a nested object is filled in place.
        /// </summary>
        static object ReadValue(XmlElement element, Type type, object current)
        {
            Type itemType = GetItemType(type);
            if (element.GetAttribute(NULL) == "true")
            {
                return null;
            }
            if (IsSimple(type))
            {
                return FromText(element.InnerText, type);
            }
            if (itemType != null)
            {
                ArrayList items = new ArrayList();
                foreach (XmlNode node in element.ChildNodes)
                {
                    if (node is XmlElement && node.Name == ITEM)
                        items.Add(ReadValue((XmlElement)node, itemType, null));
                }
                if (type.IsArray)
                    return items.ToArray(itemType);
                IList list = (IList)CreateInstance(type);
                foreach (object item in items)
                    list.Add(item);
                return list;
            }

            object obj = current ?? CreateInstance(type);
            ReadFields(element, obj);
            return obj;
        }

        /// <summary>
        /// Uses the parameterless constructor of any visibility; a type without one is created
        /// empty.
        /// </summary>
        static object CreateInstance(Type type)
        {
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor != null)
                return ctor.Invoke(null);
            return FormatterServices.GetUninitializedObject(type);
        }
    }
}
