// Stand-in for the Krypton Toolkit (not served by NuGet): KryptonPanel, KryptonGroupBox, KryptonSplitContainer, KryptonManager.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>A panel in the toolkit's light blue, or in StateCommon.Color1 when set.</summary>
    public class KryptonPanel : Panel, ISupportInitialize
    {
        internal static readonly Color DefaultBack = Color.FromArgb(221, 231, 243);

        public KryptonPanel()
        {
            StateCommon = new PaletteBack();
            StateCommon.Changed = Apply;
            Apply();
        }

        public PaletteBack StateCommon { get; }
        public PaletteBackStyle PanelBackStyle { get; set; }

        private void Apply()
        {
            BackColor = StateCommon.Color1.IsEmpty ? DefaultBack : StateCommon.Color1;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A group box with Values.Heading as its caption; child controls go into Panel.</summary>
    public class KryptonGroupBox : GroupBox, ISupportInitialize
    {
        public KryptonGroupBox()
        {
            Values = new HeaderValues(this);
            Panel = new KryptonPanel();
            Panel.Dock = DockStyle.Fill;
            Panel.StateCommon.Color1 = Color.Transparent;
            Controls.Add(Panel);
            StateCommon = new PaletteTriple();
            StateCommon.Changed = () =>
            {
                if (StateCommon.Back.Color1.IsEmpty) ResetBackColor(); else BackColor = StateCommon.Back.Color1;
            };
        }

        public HeaderValues Values { get; }
        public KryptonPanel Panel { get; }
        public PaletteTriple StateCommon { get; }
        public LabelStyle CaptionStyle { get; set; }
        public PaletteBackStyle GroupBackStyle { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// The panel takes the group's new size at once, not at the next layout (which a designer's
        /// SuspendLayout holds back), so the children anchored in it keep their designed distances
        /// to its edges.
        /// </summary>
        protected override void OnSizeChanged(System.EventArgs e)
        {
            Panel.Bounds = DisplayRectangle;
            base.OnSizeChanged(e);
        }
    }

    public class KryptonSplitContainer : SplitContainer, ISupportInitialize
    {
        public SeparatorStyle SeparatorStyle { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>The global palette holder; this stand-in has one look, so it holds nothing.</summary>
    public class KryptonManager : Component
    {
        public KryptonManager(IContainer container)
        {
            container.Add(this);
        }
    }
}
