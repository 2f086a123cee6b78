/*
 * Static helpers that apply one fixed Krypton look to a button. The default and common states get
 * a transparent background and border, and the pressed and tracking states get a yellow gradient
 * fill and border. The caller passes each palette object of one button to the matching method. The
 * methods only assign properties, reading the shared static colors and rounding.
 */
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace SelvoRix.Config_Wizard.GUI
{
    public class CustomButtonStyle
    {
        // Default colors
        private static Color backColor1 = Color.FromArgb(253, 237, 142);
        private static Color backColor2 = Color.FromArgb(251, 246, 219);
        private static Color borderColor1 = Color.FromArgb(237, 201, 88);
        private static Color borderColor2 = Color.FromArgb(243, 212, 74);

        // Customizations
        private static int borderRounding = 5;

        /// <summary>
        /// Makes the override-default palette fully transparent and gives it the same 10-pixel
        /// bottom padding as StateCommon, so the button looks the same whether or not it is the
        /// form's default button.
        /// </summary>
        public static void OverrideDefault(PaletteTripleRedirect overrideDefault)
        {
            overrideDefault.Back.Color1        = Color.Transparent;
            overrideDefault.Back.Color2        = Color.Transparent;//alt color
            overrideDefault.Border.Color1      = Color.Transparent;
            overrideDefault.Border.Color2      = Color.Transparent;
            overrideDefault.Content.Padding        = new Padding(0, 0, 0, 10);
        }

        public static void StateCommon(PaletteTripleRedirect stateCommon)
        {
            stateCommon.Back.Color1 = Color.Transparent;
            stateCommon.Back.Color2 = Color.Transparent;//alt color
            stateCommon.Border.Width           = 1;
            stateCommon.Content.Padding        = new Padding(0, 0, 0, 10);
            stateCommon.Border.Color1          = Color.Transparent;
            stateCommon.Border.Color2          = Color.Transparent;
            // Far vertical alignment puts the text at the bottom of the content area, which sits
            // just above the 10-pixel bottom padding.
            stateCommon.Content.ShortText.TextV= PaletteRelativeAlign.Far;
            stateCommon.Border.Rounding        = borderRounding;
            stateCommon.Border.DrawBorders     = PaletteDrawBorders.All;
        }

        public static void StatePressed(PaletteTriple StatePressed)
        {
            StatePressed.Back.Color1      = backColor1;
            StatePressed.Back.Color2      = backColor2;
            StatePressed.Border.Color1    = borderColor1;
            StatePressed.Border.Color2    = borderColor2;
            StatePressed.Border.Width     = 2;
            // Bottom padding drops from 10 to 6 while pressed. Because the text is bottom-aligned,
            // it moves down 4 pixels, and the border thickens from 1 to 2.
            StatePressed.Content.Padding  = new Padding(0, 0, 0, 6);
        }

        public static void StateTracking(PaletteTriple StateTracking)
        {
            StateTracking.Back.Color1   = backColor1;
            StateTracking.Back.Color2   = backColor2;
            StateTracking.Border.Color1 = borderColor1;
            StateTracking.Border.Color2 = borderColor2;
            // Hover keeps the 1-pixel border of the common state and only adds the highlight
            // colors.
            StateTracking.Border.Width  = 1;
        }
    }

}
