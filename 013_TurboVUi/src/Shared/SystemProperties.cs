/*
 * Gathers a fixed list of machine and environment properties and renders them as "name = value"
 * lines. The static constructor registers descriptors for public properties of Environment and
 * SystemInformation, read later by reflection, and for WMI class properties. No value is read at
 * registration time. Each SysProp subclass fetches its value again on every GetValue call.
 * DisplayAll and ToString walk the list in registration order and leave out entries whose value is
 * null.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Reflection;
using System.Management;

namespace Shared
{
    public class SystemProperties
    {
        /// <summary>
        /// Filled once by the static constructor and only read after that.
        /// </summary>
        static List<SysProp> propList;
        static SystemProperties()
        {
            propList = new List<SysProp>();

            // A name that is not a property of the given type is not rejected here: its GetValue
            // later returns null and the entry is left out of the output. Static entries are
            // labelled by the bare property name, so UserName, UserDomainName and UserInteractive
            // each appear twice, once from Environment and once from SystemInformation.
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

            // WMI entries are labelled "class.property", e.g. "Win32_ComputerSystem.Model". Each
            // reports only the first instance of the class that has a non-null value for that
            // property.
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

        private static void AddStaticProperty(Type type, string fieldName)
        {
            propList.Add(new StaticSysProp(type, fieldName));
        }

        /// <summary>
        /// Stores obj so that its property is read by reflection at display time, not now.
        /// </summary>
        private static void AddInstanceProperty(object obj, string fieldName)
        {
            propList.Add(new InstanceSysProp(obj, fieldName));
        }

        /// <summary>
        /// A null wmiProp registers every property the class defines, which opens a ManagementClass
        /// during registration. When a name is given, the entry is only stored and WMI is not
        /// touched until GetValue.
        /// </summary>
        private static void AddWmiProperty(string wmiClass, string wmiProp)
        {
            if (wmiProp == null)
            {
                using (ManagementClass mc = new ManagementClass(wmiClass))
                {
                    foreach (PropertyData p in mc.Properties)
                    {
                        propList.Add(new WmiSysProp(wmiClass, p.Name));
                    }
                }
            }
            else
            {
                propList.Add(new WmiSysProp(wmiClass, wmiProp));
            }
        }

        public static void DisplayAll()
        {
            foreach (SysProp p in propList)
            {
                // GetValue runs once for the null test and again for the text, so each entry is
                // fetched twice and a WMI entry runs its query twice.
                if (p.GetValue() != null)
                {
                    Console.WriteLine("{0} = {1}", p.FieldName, p.GetValue());
                }
            }
        }

        /// <summary>
        /// Produces the same lines as DisplayAll, each ending with Environment.NewLine, and has no
        /// lines when no entry has a value. Because it is static and takes no instance, calling
        /// ToString on a SystemProperties object does not reach it.
        /// </summary>
        public static string ToString()
        {
            string text = "";
            foreach (SysProp p in propList)
            {
                if (p.GetValue() != null)
                {
                    text += p.FieldName + " = " + p.GetValue() + Environment.NewLine;
                }
            }

            return text;
        }
    }

    /// <summary>
    /// One named value. FieldName is fixed at construction, and GetValue returns the current value
    /// or null when it cannot be read.
    /// </summary>
    public abstract class SysProp
    {
        public abstract Object GetValue();
        public String FieldName { get; private set; }

        public SysProp(string fieldName)
        {
            this.FieldName = fieldName;
        }
    }

    public class InstanceSysProp : SysProp
    {
        object obj;

        public InstanceSysProp(object obj, string fieldName)
            : base(fieldName)
        {
            this.obj = obj;
        }

        /// <summary>
        /// obj must be non-null, since its runtime type is taken first. A name with no matching
        /// public property gives null.
        /// </summary>
        public override object GetValue()
        {
            if (obj.GetType().GetProperty(FieldName) != null)
            {
                return obj.GetType().GetProperty(FieldName).GetValue(obj, null);
            }
            else
            {
                return null;
            }
        }
    }

    public class StaticSysProp : SysProp
    {
        Type type;

        public StaticSysProp(Type type, string fieldName)
            : base(fieldName)
        {
            this.type = type;
        }

        /// <summary>
        /// GetProperty finds public properties only. No target object is passed, so a match that is
        /// an instance property makes the reflection call throw instead of returning null.
        /// </summary>
        public override object GetValue()
        {
            if (type.GetProperty(FieldName) != null)
            {
                return type.GetProperty(FieldName).GetValue(null, null);
            }
            else
            {
                return null;
            }
        }
    }

    public class WmiSysProp : SysProp
    {
        string wmiClass, wmiProp;

        public WmiSysProp(string wmiClass, string wmiProp)
            : base(wmiClass + "." + wmiProp)
        {
            this.wmiClass = wmiClass;
            this.wmiProp = wmiProp;
        }

        /// <summary>
        /// Each call enumerates every instance of the class and returns the first non-null value as
        /// a string, e.g. the MACAddress of the first adapter that reports one. Any exception,
        /// including one for an unknown class or property, is caught and gives null.
        /// </summary>
        public override object GetValue()
        {
            try
            {
                using (ManagementClass mClass = new ManagementClass(this.wmiClass))
                {
                    using (ManagementObjectCollection mColl = mClass.GetInstances())
                    {
                        foreach (ManagementObject mObj in mColl)
                        {
                            if (mObj[wmiProp] != null)
                            {
                                return mObj[wmiProp].ToString();
                            }
                        }
                    }
                }
            }
            catch { }

            return null;
        }
    }
}
