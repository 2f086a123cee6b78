/*
 * Copies ribbon-style background and border settings from the shared RibbonButtonDefaults palettes
 * onto Krypton buttons. Both StyleAsRibbonButton overloads run the same four steps (normal,
 * tracking, pressed and override-default), each as a background copy followed by a border copy
 * through the two helpers.
 */
using ComponentFactory.Krypton.Toolkit;
using System.Linq;
using System.Windows.Forms;

namespace DispatchCore {
    public static class KryptonUtil {
        /// <summary>
        /// Assigns the two colors, width, color style and angle one property at a time, so the
        /// target keeps its own PaletteBorder object and later edits to the source don't reach it.
        /// Any other border settings on the target are left as they were.
        /// </summary>
        public static void copyPaletteBorder(PaletteBorder from, PaletteBorder to) {
            to.Color1 = from.Color1;
            to.Color2 = from.Color2;
            to.Width = from.Width;
            to.ColorStyle = from.ColorStyle;
            to.ColorAngle = from.ColorAngle;
        }

        /// <summary>
        /// Works like the border copy but without a width, since only the colors, angle and style
        /// are copied for backgrounds. Other background settings on the target stay untouched.
        /// </summary>
        public static void copyPaletteBack(PaletteBack from, PaletteBack to) {
            to.Color1 = from.Color1;
            to.Color2 = from.Color2;
            to.ColorAngle = from.ColorAngle;
            to.ColorStyle = from.ColorStyle;
        }

        /// <summary>
        /// StateCommon receives the normal look, while the tracking, pressed and OverrideDefault
        /// palettes each get their own matching pair of defaults.
        /// </summary>
        public static void StyleAsRibbonButton(KryptonDropButton button) {
            copyPaletteBack(RibbonButtonDefaults.normalBack, button.StateCommon.Back);
            copyPaletteBorder(RibbonButtonDefaults.normalBorder, button.StateCommon.Border);

            copyPaletteBack(RibbonButtonDefaults.trackBack, button.StateTracking.Back);
            copyPaletteBorder(RibbonButtonDefaults.trackBorder, button.StateTracking.Border);

            copyPaletteBack(RibbonButtonDefaults.pressedBack, button.StatePressed.Back);
            copyPaletteBorder(RibbonButtonDefaults.pressedBorder, button.StatePressed.Border);

            copyPaletteBack(RibbonButtonDefaults.overrideDefault.Back, button.OverrideDefault.Back);
            copyPaletteBorder(RibbonButtonDefaults.overrideDefault.Border, button.OverrideDefault.Border);
        }

        /// <summary>
        /// Runs the same steps as the KryptonDropButton overload, so keep the two in step when
        /// changing either one.
        /// </summary>
        public static void StyleAsRibbonButton(KryptonButton button) {
            copyPaletteBack(RibbonButtonDefaults.normalBack, button.StateCommon.Back);
            copyPaletteBorder(RibbonButtonDefaults.normalBorder, button.StateCommon.Border);

            copyPaletteBack(RibbonButtonDefaults.trackBack, button.StateTracking.Back);
            copyPaletteBorder(RibbonButtonDefaults.trackBorder, button.StateTracking.Border);

            copyPaletteBack(RibbonButtonDefaults.pressedBack, button.StatePressed.Back);
            copyPaletteBorder(RibbonButtonDefaults.pressedBorder, button.StatePressed.Border);

            copyPaletteBack(RibbonButtonDefaults.overrideDefault.Back, button.OverrideDefault.Back);
            copyPaletteBorder(RibbonButtonDefaults.overrideDefault.Border, button.OverrideDefault.Border);
        }
    }
}
