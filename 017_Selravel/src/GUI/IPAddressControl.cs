using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Selravel.GUI
{
    /// <summary>
    /// An IPv4 address box: four number fields of 0..255 between dots. Text is the fields joined with dots, so an
    /// empty box reads "..."; digits only, a value above 255 becomes 255, and a dot moves to the next field.
    /// </summary>
    public class IPAddressControl : UserControl
    {
        private readonly TextBox[] fields = new TextBox[4];
        private readonly Label[] dots = new Label[3];
        private bool autoHeight;

        public IPAddressControl()
        {
            for (int i = 0; i < fields.Length; i++)
            {
                TextBox field = new TextBox { BorderStyle = BorderStyle.None, TextAlign = HorizontalAlignment.Center, MaxLength = 3 };
                int next = i + 1;
                field.KeyPress += (s, e) =>
                {
                    if (e.KeyChar == '.' && next < fields.Length && field.Text.Length > 0) fields[next].Focus();
                    e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
                };
                field.TextChanged += (s, e) => Clamp(field);
                fields[i] = field;
                if (i < dots.Length) dots[i] = new Label { Text = ".", AutoSize = false, TextAlign = ContentAlignment.MiddleCenter };
            }
            Controls.AddRange(fields);
            Controls.AddRange(dots);
        }

        private void Clamp(TextBox field)
        {
            string digits = "";
            foreach (char c in field.Text) if (char.IsDigit(c)) digits += c;
            if (digits.Length > 0 && int.Parse(digits) > 255) digits = "255";
            if (digits != field.Text) field.Text = digits;
            OnTextChanged(EventArgs.Empty);
        }

        /// <summary>Tab moves between the fields (true) or leaves the control from any field (false).</summary>
        public bool AllowInternalTab
        {
            get { return fields[1].TabStop; }
            set { for (int i = 1; i < fields.Length; i++) fields[i].TabStop = value; }
        }

        /// <summary>The height follows the font.</summary>
        public bool AutoHeight
        {
            get { return autoHeight; }
            set { autoHeight = value; PerformLayout(); }
        }

        public bool ReadOnly
        {
            get { return fields[0].ReadOnly; }
            set { foreach (TextBox box in fields) box.ReadOnly = value; }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return string.Join(".", Array.ConvertAll(fields, f => f.Text)); }
            set
            {
                string[] parts = (value ?? "").Split('.');
                for (int i = 0; i < fields.Length; i++) fields[i].Text = i < parts.Length ? parts[i].Trim() : "";
            }
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            foreach (Control c in Controls) c.BackColor = BackColor;
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (autoHeight)
            {
                int height = fields[0].PreferredHeight + Height - ClientSize.Height + 2;
                if (Height != height) Height = height;
            }
            int dotWidth = 8, width = Math.Max((ClientSize.Width - dots.Length * dotWidth) / fields.Length, 1), x = 0;
            int top = Math.Max((ClientSize.Height - fields[0].Height) / 2, 0);
            for (int i = 0; i < fields.Length; i++)
            {
                fields[i].SetBounds(x, top, width, fields[i].Height);
                x += width;
                if (i < dots.Length)
                {
                    dots[i].SetBounds(x, 0, dotWidth, ClientSize.Height);
                    x += dotWidth;
                }
            }
        }
    }
}
