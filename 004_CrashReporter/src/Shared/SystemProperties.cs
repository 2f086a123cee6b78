/*
 * Gathers machine and OS details as "name = value" text. The static constructor registers a fixed
 * list of entries, and each entry reads its value on demand in one of three ways: reflection on a
 * static .NET property, reflection on an object instance, or a WMI class query. DisplayAll and
 * ToString walk the list in registration order and skip entries whose value comes back null.
 * Values are read live on every call, so memory and similar figures can differ between two
 * outputs.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Reflection;

namespace Shared
{
    public class SystemProperties
    {
        /// <summary>
        /// Filled once by the static constructor; its order is the output order, and the entries
        /// hold no cached values.
        /// </summary>
        private static List<SysProp> propList = new List<SysProp>();

        /// <summary>
        /// A property name that does not exist yields null when read, so that entry is left out of
        /// the output rather than causing an error.
        /// </summary>
        static SystemProperties() {
            //Environment Variables
            AddStaticProperty(typeof(Environment), "Is64BitOperatingSystem");
            AddStaticProperty(typeof(Environment), "Is64BitProcess");         
            AddStaticProperty(typeof(Environment), "MachineName");
            AddStaticProperty(typeof(Environment), "OSVersion");
            AddStaticProperty(typeof(Environment), "ProcessorCount");
            AddStaticProperty(typeof(Environment), "SystemPageSize");
            AddStaticProperty(typeof(Environment), "UserDomainName");
            AddStaticProperty(typeof(Environment), "UserInteractive");
            AddStaticProperty(typeof(Environment), "UserName");
            AddStaticProperty(typeof(Environment), "Version");
            AddStaticProperty(typeof(Environment), "WorkingSet");
            
            //SystemInformation
            AddStaticProperty(typeof(System.Windows.Forms.SystemInformation), "ComputerName");
            AddStaticProperty(typeof(System.Windows.Forms.SystemInformation), "DbcsEnabled");
            AddStaticProperty(typeof(System.Windows.Forms.SystemInformation), "DebugOS");
            AddStaticProperty(typeof(System.Windows.Forms.SystemInformation), "MonitorCount");
            AddStaticProperty(typeof(System.Windows.Forms.SystemInformation), "PrimaryMonitorSize");
            AddStaticProperty(typeof(System.Windows.Forms.SystemInformation), "ScreenOrientation");
            AddStaticProperty(typeof(System.Windows.Forms.SystemInformation), "Secure");
            AddStaticProperty(typeof(System.Windows.Forms.SystemInformation), "TerminalServerSession");
            AddStaticProperty(typeof(System.Windows.Forms.SystemInformation), "UIEffectsEnabled");
            AddStaticProperty(typeof(System.Windows.Forms.SystemInformation), "UserDomainName");
            AddStaticProperty(typeof(System.Windows.Forms.SystemInformation), "UserInteractive");
            AddStaticProperty(typeof(System.Windows.Forms.SystemInformation), "UserName");
            AddStaticProperty(typeof(System.Windows.Forms.SystemInformation), "VirtualScreen");
            AddStaticProperty(typeof(System.Windows.Forms.SystemInformation), "WorkingArea");

            //WMI Calls
            AddWmiProperty("Win32_ComputerSystem", "Caption");
            AddWmiProperty("Win32_ComputerSystem", "Manufacturer");
            AddWmiProperty("Win32_ComputerSystem", "Model");
            AddWmiProperty("Win32_ComputerSystem", "NumberOfLogicalProcessors");
            AddWmiProperty("Win32_ComputerSystem", "NumberOfProcessors");
            AddWmiProperty("Win32_ComputerSystem", "SystemType");
            AddWmiProperty("Win32_ComputerSystem", "TotalPhysicalMemory");
                        
            AddWmiProperty("Win32_OperatingSystem", "BuildType");
            AddWmiProperty("Win32_OperatingSystem", "Caption");
            AddWmiProperty("Win32_OperatingSystem", "FreePhysicalMemory");
            AddWmiProperty("Win32_OperatingSystem", "FreeSpaceInPagingFiles");
            AddWmiProperty("Win32_OperatingSystem", "FreeVirtualMemory");            
            AddWmiProperty("Win32_OperatingSystem", "Manufacturer");
            AddWmiProperty("Win32_OperatingSystem", "Name");
            AddWmiProperty("Win32_OperatingSystem", "Organization");
            AddWmiProperty("Win32_OperatingSystem", "OSArchitecture");
            AddWmiProperty("Win32_OperatingSystem", "SerialNumber");
            AddWmiProperty("Win32_OperatingSystem", "Version");
            AddWmiProperty("Win32_OperatingSystem", "LastBootUpTime");

            AddWmiProperty("Win32_ComputerSystemProduct", "Name");
            AddWmiProperty("Win32_ComputerSystemProduct", "UUID");
            AddWmiProperty("Win32_ComputerSystemProduct", "Vendor");
            AddWmiProperty("Win32_ComputerSystemProduct", "Version");

            AddWmiProperty("Win32_USBController", "5757");
            

            // Network adapters are multi-instance, and each property reports the first adapter
            // that has a non-null value for it, so Speed and MACAddress may come from different
            // adapters.
            AddWmiProperty("Win32_NetworkAdapter", "AdapterType");
            AddWmiProperty("Win32_NetworkAdapter", "Caption");
            AddWmiProperty("Win32_NetworkAdapter", "Description");
            AddWmiProperty("Win32_NetworkAdapter", "GUID");
            AddWmiProperty("Win32_NetworkAdapter", "MACAddress");
            AddWmiProperty("Win32_NetworkAdapter", "Manufacturer");
            AddWmiProperty("Win32_NetworkAdapter", "NetConnectionID");
            AddWmiProperty("Win32_NetworkAdapter", "Speed");

            AddWmiProperty("Win32_SoundDevice", "Caption");
            AddWmiProperty("Win32_SoundDevice", "Description");
            AddWmiProperty("Win32_SoundDevice", "Manufacturer");
            AddWmiProperty("Win32_SoundDevice", "Name");
            AddWmiProperty("Win32_SoundDevice", "ProductName");
            AddWmiProperty("Win32_SoundDevice", "Status");

            AddWmiProperty("Win32_USBController", "Caption");
            AddWmiProperty("Win32_USBController", "Description");
            AddWmiProperty("Win32_USBController", "Manufacturer");
            AddWmiProperty("Win32_USBController", "Name");
            AddWmiProperty("Win32_USBController", "Status");
            
            AddWmiProperty("Win32_Processor", "Description");            
        }

        
        private static void AddStaticProperty(Type type, string fieldName) {
            propList.Add(new StaticSysProp(type, fieldName));
        }

        /// <summary>
        /// Reads a public property of obj through reflection on obj's runtime type.
        /// </summary>
        private static void AddInstanceProperty(object obj, string fieldName) {
            propList.Add(new InstanceSysProp(obj, fieldName));
        }

        private static void AddWmiProperty(string wmiClass, string wmiProp) {
            // A null name expands to one entry per property in the WMI class definition; every
            // call in the constructor passes a name.
            if(wmiProp == null) { //if null add all properties of the WMI class
                using(ManagementClass mClass = new ManagementClass(wmiClass)) {
                    foreach(PropertyData pData in mClass.Properties) {
                        propList.Add(new WmiSysProp(wmiClass, pData.Name));
                    }
                }
            } else {
                propList.Add(new WmiSysProp(wmiClass, wmiProp));
            }
        }

        /// <summary>
        /// Writes to the console and calls GetValue twice per entry, once for the null check and
        /// once for printing.
        /// </summary>
        public static void DisplayAll() {            
            foreach(SysProp prop in propList) {                
                if(prop.GetValue() != null) {
                    Console.WriteLine("{0} = {1}", prop.FieldName, prop.GetValue());
                }
            }            
        }

        /// <summary>
        /// Being static, this has to be called as SystemProperties.ToString(); it is separate from
        /// object.ToString on instances.
        /// </summary>
        public static string ToString() {
            string s = "";
            foreach(SysProp prop in propList) {
                // Each GetValue call rereads the value, and for WMI entries that means two fresh
                // queries per line here.
                if(prop.GetValue() != null) {
                    s += prop.FieldName + " = " + prop.GetValue() + Environment.NewLine;
                }
            }
            return s;
        }
    }

    /// <summary>
    /// Base for one reported item: a fixed label plus a value fetched on each GetValue call, where
    /// null means unavailable and causes the item to be skipped.
    /// </summary>
    public abstract class SysProp
    {
        public string FieldName { get; private set; }

        public abstract object GetValue();

        public SysProp(string fieldName) {
            FieldName = fieldName;
        }
    }

    public class InstanceSysProp : SysProp
    {
        private object obj;

        public InstanceSysProp(object obj, string fieldName) : base(fieldName) {
            this.obj = obj;
        }
        

        public override object GetValue() {
            // A missing property gives null, but an exception thrown by the getter itself
            // propagates, unlike in WmiSysProp.
            if(obj.GetType().GetProperty(FieldName) != null) {
                return obj.GetType().GetProperty(FieldName).GetValue(obj, null);
            } else {
                return null;
            }
        }
    }


    public class StaticSysProp : SysProp
    {
        private Type type;

        public StaticSysProp(Type type, string fieldName) : base(fieldName) {
            this.type = type;
        }

        public override object GetValue() {
            // The value is read with a null target because the property is static; a missing or
            // non-public name gives null.
            if(type.GetProperty(FieldName) != null) {
                return type.GetProperty(FieldName).GetValue(null, null);
            } else {
                return null;
            }
        }
    }

    public class WmiSysProp : SysProp {
        private string wmiClass;
        private string wmiProp;

        public WmiSysProp(string wmiClass, string wmiProp) : base(wmiClass + "." + wmiProp) {
            this.wmiClass = wmiClass;
            this.wmiProp = wmiProp;
        }

        /// <summary>
        /// Opens a new WMI class handle and enumerates its instances on every call, and the value
        /// comes back converted to a string, for example TotalPhysicalMemory as decimal text.
        /// </summary>
        public override object GetValue() {
            try {
                using(ManagementClass mClass = new ManagementClass(wmiClass)) {
                    using(ManagementObjectCollection objCollection = mClass.GetInstances()) {
                        foreach(ManagementObject obj in objCollection) {
                            // An unknown property name throws here; the catch turns that into
                            // null, and the remaining instances are not searched.
                            object value = obj[wmiProp];
                            if(value != null) {
                                return value.ToString();
                            }
                        }
                    }
                }
            } catch {                
            }
            return null;
        }
    }    
}
