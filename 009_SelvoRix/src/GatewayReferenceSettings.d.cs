/*
 * Places one gateway on a tab page by index and rectangle, and holds the display and control
 * options for its radio controller view.
 */
using System;
using System.Drawing;
using CustomSerializer;
using TurboVUi;

namespace SelvoRix
{
    [Serializable]
    public class GatewayReferenceSettings
    {
        public int gatewayIndex = 0;
        public int X, Y, Width, Height;
        /// <summary>
        /// Has no initializer, so it stays null until assigned, and readers must handle a missing
        /// controller.
        /// </summary>
        public RadioControllerSettings radioController;
    }

    [Serializable]
    public class RadioControllerSettings
    {
        public bool Selected = false;
        public bool ShowCallStatus = true;
        public bool ShowChannel = true;
        public bool EnableChannel = true;

        public bool ShowRadioDisplay = false;
        public bool ShowRadioMenuButtons = false;

        /// <summary>
        /// The four P-button flags default to hidden, while PTT defaults to shown.
        /// </summary>
        public bool ShowP1 = false;
        public bool ShowP2 = false;
        public bool ShowP3 = false;
        public bool ShowP4 = false;

        public bool ShowPTT = true;

        public uint PTTSelectedUserId = 16777215;

        public int ShowHistoryItems = 0;
        public bool ShowRadioStateIcons = true;

        /// <summary>
        /// Color.Empty is the default and is distinct from any real color value.
        /// </summary>
        public Color Color = Color.Empty;

        public RadioControllerTitleOption TitleOption = RadioControllerTitleOption.ShowGatewayName;

        public bool AllowPatch = false;
    }
}
