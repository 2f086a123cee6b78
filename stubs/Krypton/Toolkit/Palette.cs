// Stand-in for the Krypton Toolkit (not served by NuGet): the palette state objects that hold what the designers set.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// Base of every palette object: a set value tells the owning control to show it again.
    /// Unset values stay empty (Color.Empty, -1, Inherit, null) and fall back to the next state.
    /// </summary>
    public abstract class PaletteBase
    {
        internal Action Changed;

        protected void Set<T>(ref T field, T value)
        {
            // Changed fires even when the new value equals the old one, unlike Krypton, whose
            // palette setters ask for a repaint only when the value differs.
            field = value;
            Changed?.Invoke();
        }

        protected T Child<T>(T child) where T : PaletteBase
        {
            child.Changed = () => Changed?.Invoke();
            return child;
        }
    }

    public class PaletteBack : PaletteBase
    {
        private Color color1 = Color.Empty, color2 = Color.Empty;
        private PaletteColorStyle colorStyle = PaletteColorStyle.Inherit;
        private float colorAngle = -1f;
        private PaletteImageStyle imageStyle = PaletteImageStyle.Inherit;

        public Color Color1 { get => color1; set => Set(ref color1, value); }
        public Color Color2 { get => color2; set => Set(ref color2, value); }
        public PaletteColorStyle ColorStyle { get => colorStyle; set => Set(ref colorStyle, value); }
        public float ColorAngle { get => colorAngle; set => Set(ref colorAngle, value); }
        public PaletteImageStyle ImageStyle { get => imageStyle; set => Set(ref imageStyle, value); }
    }

    public class PaletteBorder : PaletteBack
    {
        private PaletteDrawBorders drawBorders = PaletteDrawBorders.Inherit;
        private int rounding = -1, width = -1;
        private PaletteGraphicsHint graphicsHint = PaletteGraphicsHint.Inherit;

        public PaletteDrawBorders DrawBorders { get => drawBorders; set => Set(ref drawBorders, value); }
        public int Rounding { get => rounding; set => Set(ref rounding, value); }
        public int Width { get => width; set => Set(ref width, value); }
        public PaletteGraphicsHint GraphicsHint { get => graphicsHint; set => Set(ref graphicsHint, value); }
    }

    public class PaletteContentImage : PaletteBase
    {
        private PaletteImageEffect effect = PaletteImageEffect.Inherit;
        private PaletteRelativeAlign imageH = PaletteRelativeAlign.Inherit, imageV = PaletteRelativeAlign.Inherit;
        private float transparency = -1f;

        public PaletteImageEffect Effect { get => effect; set => Set(ref effect, value); }
        public PaletteRelativeAlign ImageH { get => imageH; set => Set(ref imageH, value); }
        public PaletteRelativeAlign ImageV { get => imageV; set => Set(ref imageV, value); }
        public float Transparency { get => transparency; set => Set(ref transparency, value); }
    }

    public class PaletteContentText : PaletteBase
    {
        private Color color1 = Color.Empty;
        private Font font;
        private Image image;
        private PaletteTextHint hint = PaletteTextHint.Inherit;
        private PaletteImageStyle imageStyle = PaletteImageStyle.Inherit;
        private InheritBool multiLine = InheritBool.Inherit;
        private PaletteRelativeAlign multiLineH = PaletteRelativeAlign.Inherit;
        private PaletteRelativeAlign textH = PaletteRelativeAlign.Inherit, textV = PaletteRelativeAlign.Inherit;
        private PaletteTextTrim trim = PaletteTextTrim.Inherit;

        public Color Color1 { get => color1; set => Set(ref color1, value); }
        public Font Font { get => font; set => Set(ref font, value); }
        public Image Image { get => image; set => Set(ref image, value); }
        public PaletteTextHint Hint { get => hint; set => Set(ref hint, value); }
        public PaletteImageStyle ImageStyle { get => imageStyle; set => Set(ref imageStyle, value); }
        public InheritBool MultiLine { get => multiLine; set => Set(ref multiLine, value); }
        public PaletteRelativeAlign MultiLineH { get => multiLineH; set => Set(ref multiLineH, value); }
        public PaletteRelativeAlign TextH { get => textH; set => Set(ref textH, value); }
        public PaletteRelativeAlign TextV { get => textV; set => Set(ref textV, value); }
        public PaletteTextTrim Trim { get => trim; set => Set(ref trim, value); }
    }

    public class PaletteContent : PaletteBase
    {
        private Color color1 = Color.Empty;
        private InheritBool drawFocus = InheritBool.Inherit;
        private Padding padding = new Padding(-1);

        public PaletteContent()
        {
            Image = Child(new PaletteContentImage());
            ShortText = Child(new PaletteContentText());
            LongText = Child(new PaletteContentText());
        }

        public Color Color1 { get => color1; set => Set(ref color1, value); }
        public InheritBool DrawFocus { get => drawFocus; set => Set(ref drawFocus, value); }
        public Padding Padding { get => padding; set => Set(ref padding, value); }
        public PaletteContentImage Image { get; }
        public PaletteContentText ShortText { get; }
        public PaletteContentText LongText { get; }
    }

    public class PaletteTriple : PaletteBase
    {
        public PaletteTriple()
        {
            Back = Child(new PaletteBack());
            Border = Child(new PaletteBorder());
            Content = Child(new PaletteContent());
        }

        public PaletteBack Back { get; }
        public PaletteBorder Border { get; }
        public PaletteContent Content { get; }
    }

    /// <summary>The common and override states; they hold the same values as a state.</summary>
    public class PaletteTripleRedirect : PaletteTriple
    {
    }

    /// <summary>States of a combo box: the box itself and its drop-down items.</summary>
    public class PaletteComboBox : PaletteBase
    {
        public PaletteComboBox()
        {
            ComboBox = Child(new PaletteTriple());
            Item = Child(new PaletteTriple());
        }

        public PaletteTriple ComboBox { get; }
        public PaletteTriple Item { get; }
    }

    /// <summary>States of a list: its border and its items.</summary>
    public class PaletteListBox : PaletteBase
    {
        public PaletteListBox()
        {
            Border = Child(new PaletteBorder());
            Item = Child(new PaletteTriple());
        }

        public PaletteBorder Border { get; }
        public PaletteTriple Item { get; }
    }

    public class PaletteWrapLabel : PaletteBase
    {
        private Font font;
        private Color textColor = Color.Empty;

        public Font Font { get => font; set => Set(ref font, value); }
        public Color TextColor { get => textColor; set => Set(ref textColor, value); }
    }

    public interface IPaletteBorder
    {
        InheritBool GetBorderDraw(PaletteState state);
        PaletteDrawBorders GetBorderDrawBorders(PaletteState state);
        PaletteGraphicsHint GetBorderGraphicsHint(PaletteState state);
        Color GetBorderColor1(PaletteState state);
        Color GetBorderColor2(PaletteState state);
        PaletteColorStyle GetBorderColorStyle(PaletteState state);
        PaletteRectangleAlign GetBorderColorAlign(PaletteState state);
        float GetBorderColorAngle(PaletteState state);
        int GetBorderWidth(PaletteState state);
        int GetBorderRounding(PaletteState state);
        Image GetBorderImage(PaletteState state);
        PaletteImageStyle GetBorderImageStyle(PaletteState state);
        PaletteRectangleAlign GetBorderImageAlign(PaletteState state);
    }

    /// <summary>Picks the first value that a state sets, from the most to the least specific.</summary>
    internal static class Pick
    {
        public static Color Color(params Color[] values)
        {
            foreach (Color c in values) if (!c.IsEmpty) return c;
            return System.Drawing.Color.Empty;
        }

        public static int Int(int fallback, params int[] values)
        {
            foreach (int v in values) if (v >= 0) return v;
            return fallback;
        }

        public static float Float(float fallback, params float[] values)
        {
            foreach (float v in values) if (v >= 0) return v;
            return fallback;
        }

        public static T Enum<T>(T inherit, T fallback, params T[] values)
        {
            foreach (T v in values) if (!v.Equals(inherit)) return v;
            return fallback;
        }

        public static T Ref<T>(params T[] values) where T : class
        {
            foreach (T v in values) if (v != null) return v;
            return null;
        }

        public static Padding Padding(params Padding[] values)
        {
            foreach (Padding p in values) if (p.Left != -1 || p.Top != -1 || p.Right != -1 || p.Bottom != -1) return new Padding(Math.Max(p.Left, 0), Math.Max(p.Top, 0), Math.Max(p.Right, 0), Math.Max(p.Bottom, 0));
            return new Padding(2);
        }

        public static ContentAlignment Align(PaletteRelativeAlign h, PaletteRelativeAlign v)
        {
            int col = h == PaletteRelativeAlign.Near ? 0 : h == PaletteRelativeAlign.Far ? 2 : 1;
            int row = v == PaletteRelativeAlign.Near ? 0 : v == PaletteRelativeAlign.Far ? 2 : 1;
            return (ContentAlignment)(1 << (row * 4 + col));
        }
    }
}
