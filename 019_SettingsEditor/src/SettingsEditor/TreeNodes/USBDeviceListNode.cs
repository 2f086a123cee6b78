/*
 * Builds the settings tree branch for attached USB button devices. The list node asks the button
 * manager for the available devices and adds one device node per device, or a placeholder when
 * none is found. Each device node adds one child per button, bound to that button's entry in the
 * settings. Missing entries are created and appended to the settings while the tree is built, so
 * building the tree already changes the settings object.
 */
using System.Collections.Generic;
using System.Linq;

using SelvoRix;
using HIDLib;

namespace SettingsEditor.TreeNodes
{
    internal class USBDeviceListNode : SettingsTreeNode
    {
        public USBDeviceListNode(string name,
            HIDButtonManager hidButtonManager,
            SelvoRix.DispatchFileSettings settings,
            DispatchLicenseSettings license,
            string imageKey)
            : base(name)
        {
            ImageKey = imageKey;
            HIDButtonDevice[] devices = hidButtonManager.GetAvailableDevices();
            if (devices.Length > 0)
            {
                foreach (HIDButtonDevice dev in devices)
                {
                    USBDeviceNode node = new USBDeviceNode(dev, settings, license, imageKey);
                    AddNode(node);
                }
            }
            else
            {
                // A text-only node, so the branch still shows something when no device is found.
                AddNode("<No devices found>");
            }
        }
    }
    internal class USBDeviceNode : SettingsTreeNode
    {
        HIDButtonDevice device;
        public USBDeviceNode(HIDButtonDevice dev
            , SelvoRix.DispatchFileSettings settings
            , DispatchLicenseSettings license
            , string imageKey)
            : base()
        {
            device = dev;
            Text = dev.Name;

            ImageKey = imageKey;
            SelectedImageKey = imageKey;

            foreach (HIDButtonConfig hidButtonConfig in dev.ButtonList)
            {
                // The config passed to the child node is the instance held in the settings, so
                // edits made through the action control land in the settings.
                USBHidButtonConfig usbHidButtonConfig = GetUsbConfigOrCreateNew(dev, hidButtonConfig, settings);
                SimpleSettingsTreeNode<USBHidButtonConfig> buttonNode = new SimpleSettingsTreeNode<USBHidButtonConfig>(
                    hidButtonConfig.Name,
                    new UserControls.UsbButtonActionSettingsControl(settings.Actions, license),
                    usbHidButtonConfig,
                    imageKey);
                AddNode(buttonNode);
            }
        }

        /// <summary>
        /// A config belongs to a button only when vendor ID, product ID and button name all match.
        /// The first such entry wins.
        /// </summary>
        private USBHidButtonConfig GetUsbConfigOrCreateNew(HIDButtonDevice device,
            HIDButtonConfig button,
            SelvoRix.DispatchFileSettings settings)
        {
            foreach (USBHidButtonConfig config in settings.UsbHidButtonConfig)
            {
                if (config.vid == device.VendorId && config.pid == device.ProductId)
                {
                    if (config.buttonName == button.Name)
                    {
                        return config;
                    }
                }
            }
            //If we get here, then we didn't find a config for this buttton, so we'll create new one.
            USBHidButtonConfig newButtonConfig = new USBHidButtonConfig();
            newButtonConfig.vid = device.VendorId;
            newButtonConfig.pid = device.ProductId;
            newButtonConfig.buttonName = button.Name;
            // A newly found button starts with action 0.
            newButtonConfig.ActionId = 0;
            // The array is copied into a list, extended and written back. With two stored configs,
            // the settings end up holding three.
            List<USBHidButtonConfig> configs = new List<USBHidButtonConfig>(settings.UsbHidButtonConfig);
            configs.Add(newButtonConfig);
            settings.UsbHidButtonConfig = configs.ToArray();
            return newButtonConfig;
        }
    }
}
