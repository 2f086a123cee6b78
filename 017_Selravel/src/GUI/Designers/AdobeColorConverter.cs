using System.Drawing;
using System.Drawing.Design;

namespace Selravel.GUI.Designers {
    /// <summary>
    /// Design-time converter for the colour properties of ShinyButton.
    /// </summary>
    public class AdobeColorConverter : ColorConverter {
    }

    /// <summary>
    /// Design-time editor for the colour properties of ShinyButton.
    /// </summary>
    public class AdobeColorTypeEditor : ColorEditor {
    }
}
