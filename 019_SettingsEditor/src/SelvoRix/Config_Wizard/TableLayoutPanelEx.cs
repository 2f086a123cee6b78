using System;
using System.Windows.Forms;

namespace SelvoRix.Config_Wizard
{
    /// <summary>
    /// Double-buffered Table layout panel
    /// </summary>
    class TableLayoutPanelEx : TableLayoutPanel
    {
        public TableLayoutPanelEx()
        {
            // Double buffering cuts flicker when the panel repaints during layout.
            this.DoubleBuffered = true;
        }
    }
}
