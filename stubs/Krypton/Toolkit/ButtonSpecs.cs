// Stand-in for the Krypton Toolkit (not served by NuGet): the button specs that headers and tabs show.
using System;
using System.ComponentModel;
using System.Drawing;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>A small header button; the control that shows it calls PerformClick.</summary>
    public class ButtonSpec : Component
    {
        private Image image;
        private string text;
        private bool visible = true;
        private ButtonEnabled enabled = ButtonEnabled.True;
        private ButtonCheckState isChecked = ButtonCheckState.NotCheckButton;

        public event EventHandler Click;

        /// <summary>Raised when anything shown changes.</summary>
        internal event EventHandler Changed;

        public Image Image { get => image; set { image = value; OnChanged(); } }
        public string Text { get => text; set { text = value; OnChanged(); } }
        public bool Visible { get => visible; set { visible = value; OnChanged(); } }
        public ButtonEnabled Enabled { get => enabled; set { enabled = value; OnChanged(); } }
        public ButtonCheckState Checked { get => isChecked; set { isChecked = value; OnChanged(); } }
        public object Tag { get; set; }
        public string UniqueName { get; set; }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>A check spec flips its state first, then Click is raised.</summary>
        internal void PerformClick()
        {
            if (enabled == ButtonEnabled.False) return;
            if (isChecked == ButtonCheckState.Checked) Checked = ButtonCheckState.Unchecked;
            else if (isChecked == ButtonCheckState.Unchecked) Checked = ButtonCheckState.Checked;
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ButtonSpecAny : ButtonSpec
    {
    }

    public class ButtonSpecHeaderGroup : ButtonSpecAny
    {
    }
}
