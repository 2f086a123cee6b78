/*
 * Walks every local HID device through HidSharp, reads its report descriptor and collects the
 * input usages on the button page as named buttons. Devices whose descriptor throws, or that have
 * no buttons, are left out; the rest come back with a display name, vendor and product ids and
 * their distinct buttons.
 */
using System.Collections.Generic;
using System.Linq;
using HidSharp;
using HidSharp.Reports;

namespace HIDLib
{
    /// <summary>
    /// Lists the USB HID devices that report buttons (usage page 9), through HidSharp.
    /// </summary>
    public class HIDButtonManager
    {
        /// <summary>
        /// HidSharp packs the usage page into the top 16 bits of a usage and the usage id into the
        /// low 16, so 0x00090003 is page 9, "Button 3".
        /// </summary>
        private const uint ButtonUsagePage = 0x09;

        public HIDButtonDevice[] GetAvailableDevices()
        {
            List<HIDButtonDevice> devices = new List<HIDButtonDevice>();
            foreach (HidDevice dev in DeviceList.Local.GetHidDevices())
            {
                List<HIDButtonConfig> buttons = new List<HIDButtonConfig>();
                try
                {
                    foreach (DeviceItem item in dev.GetReportDescriptor().DeviceItems)
                        foreach (Report report in item.InputReports)
                            foreach (DataItem data in report.DataItems)
                                foreach (uint usage in data.Usages.GetAllValues())
                                    if ((usage >> 16) == ButtonUsagePage)
                                        buttons.Add(new HIDButtonConfig("Button " + (usage & 0xFFFF)));
                }
                catch
                {
                    // A device whose descriptor cannot be read has no buttons to offer.
                    continue;
                }
                // A device with no button usages is not offered.
                if (buttons.Count == 0) continue;
                string name;
                // Reading the product name can throw; the device path is the fallback name.
                try { name = dev.GetProductName(); }
                catch { name = dev.DevicePath; }
                // One button can appear in several reports; grouping by name keeps the first of
                // each, so "Button 3" shows once.
                devices.Add(new HIDButtonDevice(name, dev.VendorID, dev.ProductID, buttons.GroupBy(b => b.Name).Select(g => g.First()).ToArray()));
            }
            return devices.ToArray();
        }
    }

    public class HIDButtonDevice
    {
        public HIDButtonDevice(string name, int vendorId, int productId, IEnumerable<HIDButtonConfig> buttons)
        {
            Name = name;
            VendorId = vendorId;
            ProductId = productId;
            ButtonList = buttons;
        }

        public string Name { get; private set; }
        public int VendorId { get; private set; }
        public int ProductId { get; private set; }
        public IEnumerable<HIDButtonConfig> ButtonList { get; private set; }
    }

    public class HIDButtonConfig
    {
        public HIDButtonConfig(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
