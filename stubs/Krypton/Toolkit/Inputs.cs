// Stand-in for the Krypton Toolkit (not served by NuGet): the input controls (text, masked text, numeric, combo, lists, track bar, date-time).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>Shows what a plain input control can: back and text colour, and a border or none.</summary>
    internal sealed class InputLook
    {
        private readonly Control c;
        private readonly Action<BorderStyle> setBorder;
        private bool backSet, foreSet;

        public InputLook(Control c, Action<BorderStyle> setBorder)
        {
            this.c = c;
            this.setBorder = setBorder;
        }

        /// <summary>
        /// Only the first colours and whether any border is drawn take effect; gradients, rounding,
        /// border colours and fonts set in the palettes are ignored here, unlike the Krypton
        /// Toolkit, which draws them.
        /// </summary>
        public void Apply(PaletteTriple[] s)
        {
            Color back = Pick.Color(Array.ConvertAll(s, p => p.Back.Color1));
            if (!back.IsEmpty && back.A == 255) { c.BackColor = back; backSet = true; }
            else if (backSet) { c.ResetBackColor(); backSet = false; }
            Color fore = Pick.Color(Array.ConvertAll(s, p => p.Content.Color1));
            if (!fore.IsEmpty) { c.ForeColor = fore; foreSet = true; }
            else if (foreSet) { c.ResetForeColor(); foreSet = false; }
            PaletteDrawBorders sides = Pick.Enum(PaletteDrawBorders.Inherit, PaletteDrawBorders.All, Array.ConvertAll(s, p => p.Border.DrawBorders));
            setBorder(sides == PaletteDrawBorders.None ? BorderStyle.None : BorderStyle.FixedSingle);
        }

        public static PaletteTriple[] States(Control c, bool alwaysActive, PaletteTriple active, PaletteTriple normal, PaletteTriple disabled, PaletteTriple common)
        {
            if (!c.Enabled) return new[] { disabled, common };
            if (alwaysActive || c.Focused || c.ContainsFocus) return new[] { active, normal, common };
            return new[] { normal, common };
        }
    }

    /// <summary>A text box; CueBannerText shows in grey while it is empty and not focused.</summary>
    public class KryptonTextBox : TextBox
    {
        private readonly Label cue = new Label();
        private readonly InputLook look;
        private bool alwaysActive = true;

        public KryptonTextBox()
        {
            look = new InputLook(this, b => BorderStyle = b);
            StateCommon = Watch(new PaletteTriple());
            StateActive = Watch(new PaletteTriple());
            StateNormal = Watch(new PaletteTriple());
            StateDisabled = Watch(new PaletteTriple());
            cue.ForeColor = SystemColors.GrayText;
            cue.BackColor = Color.Transparent;
            cue.AutoSize = true;
            cue.Location = new Point(1, 1);
            cue.Visible = false;
            cue.Click += (s, e) => Focus();
            Controls.Add(cue);
            Apply();
        }

        private PaletteTriple Watch(PaletteTriple palette)
        {
            palette.Changed = Apply;
            return palette;
        }

        public PaletteTriple StateCommon { get; }
        public PaletteTriple StateActive { get; }
        public PaletteTriple StateNormal { get; }
        public PaletteTriple StateDisabled { get; }

        public bool AlwaysActive
        {
            get => alwaysActive;
            set { alwaysActive = value; Apply(); }
        }

        public string CueBannerText
        {
            get => cue.Text;
            set { cue.Text = value; ShowCue(); }
        }

        private void Apply()
        {
            look.Apply(InputLook.States(this, alwaysActive, StateActive, StateNormal, StateDisabled, StateCommon));
        }

        private void ShowCue()
        {
            cue.Visible = !string.IsNullOrEmpty(cue.Text) && TextLength == 0 && !Focused;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            ShowCue();
            base.OnTextChanged(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            ShowCue();
            Apply();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            ShowCue();
            Apply();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Apply();
        }
    }

    public class KryptonMaskedTextBox : MaskedTextBox
    {
        public KryptonMaskedTextBox()
        {
            InputLook look = new InputLook(this, b => BorderStyle = b);
            StateCommon = new PaletteTriple();
            // Only StateCommon is applied and it does not change with focus or enabled state.
            StateCommon.Changed = () => look.Apply(new[] { StateCommon });
            look.Apply(new[] { StateCommon });
        }

        public PaletteTriple StateCommon { get; }
    }

    public class KryptonNumericUpDown : NumericUpDown
    {
        private readonly InputLook look;
        private bool alwaysActive = true;

        public KryptonNumericUpDown()
        {
            look = new InputLook(this, b => BorderStyle = b);
            StateCommon = Watch(new PaletteTriple());
            StateActive = Watch(new PaletteTriple());
            StateNormal = Watch(new PaletteTriple());
            StateDisabled = Watch(new PaletteTriple());
            Apply();
        }

        private PaletteTriple Watch(PaletteTriple palette)
        {
            palette.Changed = Apply;
            return palette;
        }

        public PaletteTriple StateCommon { get; }
        public PaletteTriple StateActive { get; }
        public PaletteTriple StateNormal { get; }
        public PaletteTriple StateDisabled { get; }

        public bool AlwaysActive
        {
            get => alwaysActive;
            set { alwaysActive = value; Apply(); }
        }

        private void Apply()
        {
            look.Apply(InputLook.States(this, alwaysActive, StateActive, StateNormal, StateDisabled, StateCommon));
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Apply();
        }
    }

    /// <summary>A combo box; the palette states hold what the designers set.</summary>
    public class KryptonComboBox : ComboBox, ISupportInitialize
    {
        /// <summary>
        /// The palette states are only stored; nothing here draws with them, unlike the Krypton
        /// Toolkit, whose combo box paints from them.
        /// </summary>
        public KryptonComboBox()
        {
            StateCommon = new PaletteComboBox();
            StateActive = new PaletteComboBox();
            StateNormal = new PaletteComboBox();
            StateDisabled = new PaletteComboBox();
            StateTracking = new PaletteComboBox();
        }

        public PaletteComboBox StateCommon { get; }
        public PaletteComboBox StateActive { get; }
        public PaletteComboBox StateNormal { get; }
        public PaletteComboBox StateDisabled { get; }
        public PaletteComboBox StateTracking { get; }
        public bool AlwaysActive { get; set; } = true;

        public void BeginInit()
        {
            BeginUpdate();
        }

        public void EndInit()
        {
            EndUpdate();
        }
    }

    /// <summary>
    /// A list box of the height it is given: with integral height, Mono's list box kept its designed
    /// height when its anchors shrank it, and covered the controls below it.
    /// </summary>
    public class KryptonListBox : ListBox
    {
        public KryptonListBox()
        {
            IntegralHeight = false;
        }

        /// <summary>
        /// Stored only; the items keep the plain list box look.
        /// </summary>
        public ButtonStyle ItemStyle { get; set; }
    }

    /// <summary>A checked list box; the border shows as drawn or not.</summary>
    public class KryptonCheckedListBox : CheckedListBox
    {
        public KryptonCheckedListBox()
        {
            StateCommon = new PaletteListBox();
            // Only StateCommon's border setting is applied; the other states are stored and never
            // read.
            StateCommon.Changed = () =>
                BorderStyle = StateCommon.Border.DrawBorders == PaletteDrawBorders.None ? BorderStyle.None : BorderStyle.FixedSingle;
            StateActive = new PaletteListBox();
            StateNormal = new PaletteListBox();
            StateDisabled = new PaletteListBox();
            StatePressed = new PaletteListBox();
            StateTracking = new PaletteListBox();
            StateCheckedNormal = new PaletteListBox();
            StateCheckedPressed = new PaletteListBox();
            StateCheckedTracking = new PaletteListBox();
            OverrideFocus = new PaletteListBox();
        }

        public PaletteListBox StateCommon { get; }
        public PaletteListBox StateActive { get; }
        public PaletteListBox StateNormal { get; }
        public PaletteListBox StateDisabled { get; }
        public PaletteListBox StatePressed { get; }
        public PaletteListBox StateTracking { get; }
        public PaletteListBox StateCheckedNormal { get; }
        public PaletteListBox StateCheckedPressed { get; }
        public PaletteListBox StateCheckedTracking { get; }
        public PaletteListBox OverrideFocus { get; }
        public bool AlwaysActive { get; set; } = true;
    }

    public class KryptonTrackBar : TrackBar
    {
        /// <summary>
        /// Stored only; the track bar draws its background as a plain TrackBar does.
        /// </summary>
        public bool DrawBackground { get; set; } = true;
    }

    /// <summary>A date-time picker; ValueNullable takes a DateTime (a null leaves the value).</summary>
    public class KryptonDateTimePicker : DateTimePicker
    {
        public object ValueNullable
        {
            get => Value;
            // A null or any value that is not a DateTime is ignored and the value stays, unlike
            // the Krypton Toolkit, where a null ValueNullable shows the picker as holding no date.
            set { if (value is DateTime d) Value = d; }
        }
    }
}
