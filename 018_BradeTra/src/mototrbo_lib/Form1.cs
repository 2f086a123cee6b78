/*
 * Windows Forms test panel that sends XCMP requests to the radio through one XNL_Layer. The layer
 * is created in the Load handler from the RadioIP setting, so every button handler depends on Load
 * having run first. Each request is sent to XNL address 6. The key and microphone buttons send one
 * request each. The menu button instead sends a sequence of navigation requests that depend on one
 * another.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Windows.Forms;
using mototrbo_lib.XCMP;

namespace mototrbo_lib
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Created in Form1_Load and shared by all handlers; stays null until then.
        /// </summary>
        XNL_Layer mototrbo;

        public Form1() {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e) {
            mototrbo = new XNL_Layer(Properties.Settings.Default.RadioIP);
        }

        private void button1_Click(object sender, EventArgs e) {
            mototrbo_lib.XCMP.XCMP_KeyReq xm = new XCMP_KeyReq();
            xm.KeyFunction = KEY_FUNCTION.KEY_UP;
            xm.ModeOfOperation = KEY_MODE_OF_OPERATION.MODE_VOICE;
            xm.XNL_DstAddr = 6;
            mototrbo.SendXCMPPacket(xm);
        }

        private void button2_Click(object sender, EventArgs e) {
            mototrbo_lib.XCMP.XCMP_KeyReq xm = new XCMP_KeyReq();
            xm.KeyFunction = KEY_FUNCTION.DEKEY;
            xm.ModeOfOperation = KEY_MODE_OF_OPERATION.MODE_VOICE;
            xm.XNL_DstAddr = 6;
            mototrbo.SendXCMPPacket(xm);
        }

        private void button3_Click(object sender, EventArgs e) {
            XCMP_MicControlReq xmcr = new XCMP_MicControlReq();
            xmcr.Function = XCMP_MICCTRL_FUNCTION.MIC_SELECT;
            // Both microphone buttons send the same select request with gain offset 0xff and
            // differ only in signal type, analog here and digital below.
            xmcr.GainFactorOffset = 0xff;
            xmcr.MicType = XCMP_MICCTRL_MIC_TYPE.MIC_EXTERNAL;
            xmcr.SigType = XCMP_MICCTRL_SIG_TYPE.SIG_TYPE_ANALOG;
            xmcr.XNL_DstAddr = 6;
            XNLPacket_XCMP xm = mototrbo.SendXCMPPacket(xmcr);            
        }

        private void button4_Click(object sender, EventArgs e) {
            XCMP_MicControlReq xmcr = new XCMP_MicControlReq();
            xmcr.Function = XCMP_MICCTRL_FUNCTION.MIC_SELECT;
            xmcr.GainFactorOffset = 0xff;
            xmcr.MicType = XCMP_MICCTRL_MIC_TYPE.MIC_EXTERNAL;
            xmcr.SigType = XCMP_MICCTRL_SIG_TYPE.SIG_TYPE_DIGITAL;
            xmcr.XNL_DstAddr = 6;
            XNLPacket_XCMP xm = mototrbo.SendXCMPPacket(xmcr);
        }

        private void button5_Click(object sender, EventArgs e) {
            listBox1.Items.Clear();
            GetMenuItems(6);
        }
        /// <summary>
        /// Opens the menu list with this id before it is queried; GetMenuItems relies on this step
        /// coming first.
        /// </summary>
        private void EnterMenu(ushort id) {
            XCMP_NavReq nr1 = new XCMP_NavReq();
            nr1.NavFunction = NAV_FUNCTION.ENTER_MENULIST;
            nr1.NavDisplayMode = NAV_DISPLAY_MODE.MENU;
            nr1.ItemId = (NAV_MENU_LIST_OPTIONS)id;
            nr1.Count = 0;
            XNLPacket_XCMP xm = mototrbo.SendXCMPPacket(nr1);
        }

        /// <summary>
        /// Runs three requests in order: enter the menu, ask for its item count, then ask for that
        /// many list items. Each reply is read back from the packet that SendXCMPPacket returns.
        /// </summary>
        private ArrayList GetMenuItems(ushort id) {
            EnterMenu(id);
            XCMP_NavReq nr1 = new XCMP_NavReq();
            nr1.NavFunction = NAV_FUNCTION.QUERY_NUM_ITEMS;
            nr1.NavDisplayMode = NAV_DISPLAY_MODE.MENU;
            nr1.ItemId = (NAV_MENU_LIST_OPTIONS)id;
            nr1.Count = 0;
            XNLPacket_XCMP xm = mototrbo.SendXCMPPacket(nr1);

            XCMP_NavRep nr = new XCMP_NavRep(xm.GetBytes());
            int n = nr.NumItems;
            
            nr1 = new XCMP_NavReq();
            nr1.NavFunction = NAV_FUNCTION.QUERY_LIST_ITEMS;
            nr1.NavDisplayMode = NAV_DISPLAY_MODE.LIST;
            nr1.ItemId = (NAV_MENU_LIST_OPTIONS)id;
            // The item count is cast to byte, so a count above 255 keeps only its low 8 bits, e.g.
            // 300 becomes 44.
            nr1.Count = (byte)n;
            xm = mototrbo.SendXCMPPacket(nr1);

            nr = new XCMP_NavRep(xm.GetBytes());

            return null;

        }


    }
}
