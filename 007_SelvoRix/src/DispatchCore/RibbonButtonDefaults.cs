using System.Drawing;
using ComponentFactory.Krypton.Toolkit;

namespace DispatchCore
{
    /// <summary>
    /// The ribbon buttons' look that KryptonUtil copies onto other buttons: flat until hovered,
    /// then a light orange gradient (darker when pressed) with a thin border.
    /// </summary>
    public static class RibbonButtonDefaults
    {
        public static readonly PaletteBack normalBack = Back(Color.Transparent, Color.Transparent);
        public static readonly PaletteBorder normalBorder = Border(Color.Transparent, Color.Transparent);
        public static readonly PaletteBack trackBack = Back(Color.FromArgb(255, 248, 225), Color.FromArgb(255, 215, 120));
        public static readonly PaletteBorder trackBorder = Border(Color.FromArgb(219, 206, 153), Color.FromArgb(219, 206, 153));
        public static readonly PaletteBack pressedBack = Back(Color.FromArgb(252, 200, 120), Color.FromArgb(250, 160, 70));
        public static readonly PaletteBorder pressedBorder = Border(Color.FromArgb(194, 118, 43), Color.FromArgb(194, 118, 43));
        /// <summary>
        /// Static field initializers run before the static constructor, so normalBack and
        /// normalBorder already exist when they are copied below.
        /// </summary>
        public static readonly PaletteTripleRedirect overrideDefault = new PaletteTripleRedirect();

        /// <summary>
        /// overrideDefault starts with the flat, transparent look. Only its Back and Border are set
        /// here.
        /// </summary>
        static RibbonButtonDefaults()
        {
            KryptonUtil.copyPaletteBack(normalBack, overrideDefault.Back);
            KryptonUtil.copyPaletteBorder(normalBorder, overrideDefault.Border);
        }

        private static PaletteBack Back(Color color1, Color color2)
        {
            // Every background shares the Switch25 style at a 90 degree angle, and only the two
            // colors differ between states.
            return new PaletteBack() { Color1 = color1, Color2 = color2, ColorStyle = PaletteColorStyle.Switch25, ColorAngle = 90 };
        }

        private static PaletteBorder Border(Color color1, Color color2)
        {
            // The transparent normal border still has width 1, the same as the hover and pressed
            // borders.
            return new PaletteBorder() { Color1 = color1, Color2 = color2, ColorStyle = PaletteColorStyle.Solid, ColorAngle = 90, Width = 1 };
        }
    }
}
