/*
 * Configures a toolbar button that refers to an action by ActionId, or a button group that holds
 * nested child buttons.
 */
using System;
using System.Drawing;

namespace SelvoRix
{
    [Serializable]
    public class ToolbarButtonConfig
    {
        public string Name = "";
        public uint ActionId = 0;
        public Color Color;
        public bool IsButtonGroup = false;
        public ToolbarButtonConfig[] ChildButtons = new ToolbarButtonConfig[0];
    }
}
